// Stand-in for the Janus Windows Forms CalendarCombo control (Janus.Windows.CalendarCombo), written from the
// project's calls. It is a DateTimePicker: DateFormat picks the picker's format, and MinDate/MaxDate are kept within
// the range the picker accepts.
using System;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
    public enum DateFormat { Custom, LongTime }

    public enum VisualStyle { Office2003 }

    /// <summary>The settings of the drop-down calendar; only kept.</summary>
    public class DropDownCalendarSettings
    {
        public VisualStyle VisualStyle { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class CalendarCombo : DateTimePicker
    {
        private DateFormat _dateFormat;

        /// <summary>Custom shows CustomFormat; LongTime shows the time. Until it is set the picker's own format is used.</summary>
        public DateFormat DateFormat
        {
            get => _dateFormat;
            set
            {
                _dateFormat = value;
                Format = value == DateFormat.LongTime ? DateTimePickerFormat.Time : DateTimePickerFormat.Custom;
            }
        }

        public new DateTime MinDate
        {
            get => base.MinDate;
            set => base.MinDate = value < MinimumDateTime ? MinimumDateTime : value;
        }

        public new DateTime MaxDate
        {
            get => base.MaxDate;
            set => base.MaxDate = value > MaximumDateTime ? MaximumDateTime : value;
        }

        public DropDownCalendarSettings DropDownCalendar { get; } = new DropDownCalendarSettings();

        // Settings that are only kept: the up-down buttons step the field under the caret by one.
        public bool ShowDropDown { get; set; } = true;
        public int DayIncrement { get; set; } = 1;
        public int MonthIncrement { get; set; } = 1;
        public int YearIncrement { get; set; } = 1;
        public int MinuteIncrement { get; set; } = 1;
        public int SecondIncrement { get; set; } = 1;
    }
}
