using System;

namespace Parser.Calendar
{
    /// <summary>
    /// What a calendar event and a note have in common: the text and the time.
    /// </summary>
    public class CalendarBase
    {
        public string Subject { get; set; }

        public string Description { get; set; }

        public DateTime? EventStart { get; set; }

        public DateTime? EventEnd { get; set; }
    }
}
