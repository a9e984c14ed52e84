using System;
using System.Xml.Serialization;
using Parser.Localize;

namespace Parser.CallLog
{
    /// <summary>
    /// The kinds of call in the phone's log, in the order of the page's icons. The values run from
    /// zero with no gaps: the page keeps the calls of each type in the slot of its value.
    /// </summary>
    public enum CallType
    {
        DialedCall,
        ReceivedCall,
        MissedCall,
    }

    /// <summary>
    /// A call of the phone's log.
    /// </summary>
    public class CallDataInfo
    {
        public CallType Type { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public DateTime DateTime { get; set; }

        /// <summary>
        /// How long the call took; none when the log does not say.
        /// </summary>
        [XmlIgnore]
        public TimeSpan? Duration { get; set; }

        public string LocType { get { return Type.ToLocalized(); } }

        /// <summary>
        /// The duration as the pack keeps it: XmlSerializer writes no TimeSpan.
        /// </summary>
        [XmlElement("Duration")]
        public string DurationText
        {
            get { return Duration.HasValue ? Duration.Value.ToString("c") : null; }
            set { Duration = value == null ? (TimeSpan?)null : TimeSpan.Parse(value); }
        }
    }
}
