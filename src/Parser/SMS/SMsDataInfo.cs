using System;
using Parser.Localize;

namespace Parser.SMS
{
    public enum SMSFolder
    {
        Unknown,
        Inbox,
        Outbox,
        Drafts,
        Archive,
    }

    public enum SMSStatus
    {
        Unknown,
        Read,
        Unread,
        Sent,
        Unsent,
    }

    public enum SMSSource
    {
        Phone,
        SIM,
    }

    public enum SMSType
    {
        Text,
        StatusReport,
        Flash,
    }

    /// <summary>
    /// The folder icons, in the order of the page's image list.
    /// </summary>
    public enum SMSIcon
    {
        Unknown,
        In,
        Out,
        Drafts,
        GreyIn,
        GreyOut,
        GreyDraft,
        Archive,
    }

    /// <summary>
    /// Where a message is kept and what kind it is, with the texts the user reads for them.
    /// </summary>
    public abstract class SMSBase
    {
        public SMSFolder FolderType { get; set; }
        public SMSStatus StatusType { get; set; }
        public SMSSource SMsSource { get; set; }
        public SMSType Type { get; set; }

        public string LocFolder { get { return FolderType.ToLocalized(); } }
        public string LocStatus { get { return StatusType.ToLocalized(); } }
        public string LocSource { get { return SMsSource.ToLocalized(); } }
        public string LocType { get { return Type.ToLocalized(); } }

        /// <summary>
        /// The folder's icon; the grey ones mark the messages kept on the SIM.
        /// </summary>
        public SMSIcon eIcon
        {
            get
            {
                var sim = SMsSource == SMSSource.SIM;
                switch (FolderType)
                {
                    case SMSFolder.Inbox: return sim ? SMSIcon.GreyIn : SMSIcon.In;
                    case SMSFolder.Outbox: return sim ? SMSIcon.GreyOut : SMSIcon.Out;
                    case SMSFolder.Drafts: return sim ? SMSIcon.GreyDraft : SMSIcon.Drafts;
                    case SMSFolder.Archive: return SMSIcon.Archive;
                    default: return SMSIcon.Unknown;
                }
            }
        }
    }

    /// <summary>
    /// A short message of the phone.
    /// </summary>
    public class SMsDataInfo : SMSBase
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public DateTime DateTime { get; set; }
        public string SMSC { get; set; }
    }
}
