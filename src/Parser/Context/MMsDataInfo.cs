using System;
using Parser.Localize;

namespace Parser.Context
{
    public enum MessageType
    {
        Email,
        Mms,
    }

    public enum MessageSource
    {
        Phone,
        Sim,
        Account,
    }

    public enum MessageStatus
    {
        Read,
        Unread,
        Sent,
        Unsent,
    }

    public enum MessageFolder
    {
        Inbox,
        Outbox,
        Sent,
        Drafts,
        Other,
    }

    /// <summary>
    /// An e-mail or an MMS: its addresses, subject, dates, body and attachments. What a message does
    /// not carry stays null.
    /// </summary>
    public class MMsDataInfo
    {
        public MessageType Type { get; set; }
        public MessageSource Source { get; set; }
        public MessageStatus Status { get; set; }
        public MessageFolder Folder { get; set; }
        public string LocType { get { return Type.ToLocalized(); } }
        public string LocSource { get { return Source.ToLocalized(); } }
        public string LocStatus { get { return Status.ToLocalized(); } }
        public string LocFolder { get { return Folder.ToLocalized(); } }
        public string FolderName { get; set; }
        public string Mailbox { get; set; }
        public bool Deleted { get; set; }
        public string From { get; set; }
        public string ReplyTo { get; set; }
        public Contact[] To { get; set; }
        public Contact[] Cc { get; set; }
        public Contact[] Bcc { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public Attachment[] Attachment { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DateSent { get; set; }
        public DateTime? DateReceived { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
        public DateTime? NetworkDate { get; set; }
    }

    /// <summary>
    /// A recipient of a message: an e-mail address or a phone number, with the name when known.
    /// </summary>
    public class Contact
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? Address : string.Format("{0} <{1}>", Name, Address);
        }
    }

    /// <summary>
    /// A file attached to a message.
    /// </summary>
    public class Attachment
    {
        public string Name { get; set; }
        public string ContentType { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, ContentType);
        }
    }
}
