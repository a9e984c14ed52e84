using System;
using Parser.Localize;

namespace Parser.Calendar
{
    /// <summary>
    /// What the calendar keeps of an event besides its times and recurrence: its kind, place, priority
    /// and status, with the texts the user reads for them.
    /// </summary>
    public class EventDataInfo : CalendarBase
    {
        public EventType Type { get; set; }

        public EventSubType SubType { get; set; } = EventSubType.GeneralEvent;

        public Priority Priority { get; set; } = Priority.Normal;

        public Status Status { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Whether the phone vibrates at the alarm.
        /// </summary>
        public bool Vibrator { get; set; }

        /// <summary>
        /// When a task was done; none while it is open.
        /// </summary>
        public DateTime? TaskCompletedDate { get; set; }

        public string LocType { get { return Type.ToLocalized(); } }

        public string LocSubType { get { return SubType.ToLocalized(); } }

        public string LocPriority { get { return Priority.ToLocalized(); } }

        public string LocStatus { get { return Status.ToLocalized(); } }
    }
}
