using System;

namespace Parser.Calendar
{
    /// <summary>
    /// An event (or a note) as read from the device: with its alarm and how it repeats.
    /// </summary>
    public class EventParseInfo : EventDataInfo
    {
        public DateTime? AlarmTime { get; set; }

        public RepeatType RepeatType { get; set; }

        /// <summary>
        /// The end of the last occurrence; none when the event repeats without end.
        /// </summary>
        public DateTime? RepeatUntil { get; set; }

        /// <summary>
        /// The days (ScheduleDayOfWeek flags) in the low byte and a RepeatOrder in the high byte.
        /// </summary>
        public int? RepeatPosition { get; set; }

        public int? RepeatEvery { get; set; }

        public bool IsRecurring { get; set; }
    }
}
