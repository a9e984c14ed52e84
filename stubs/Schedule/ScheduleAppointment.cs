// Stand-in for the Janus Windows Forms Schedule control (appointments, their collection and events), written from
// the project's calls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Janus.Windows.Schedule
{
    public enum TriState { False, True }

    public enum RecurrenceState { NotRecurring, Master, Occurrence }

    public class AppointmentFormatStyle
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public TriState FontBold { get; set; }
        public TriState FontItalic { get; set; }
        public TriState FontStrikeout { get; set; }
        public TriState FontUnderline { get; set; }
    }

    public class AppointmentReminder
    {
        private readonly ScheduleAppointment app;

        internal AppointmentReminder(ScheduleAppointment app)
        {
            this.app = app;
        }

        public bool Enabled { get; set; }
        public TimeSpan ReminderInterval { get; set; }

        public DateTime GetReminderDateTime()
        {
            return app.StartTime - ReminderInterval;
        }
    }

    public class ScheduleAppointment
    {
        private Schedule schedule;
        private RecurrencePattern pattern;
        private DateTime start, end;
        private readonly RecurrencePattern series;   // set on an occurrence: the master's pattern
        private readonly DateTime seriesDate;

        public ScheduleAppointment(DateTime start, DateTime end)
        {
            this.start = start;
            this.end = end;
            Reminder = new AppointmentReminder(this);
        }

        public ScheduleAppointment(DateTime start, DateTime end, string text)
            : this(start, end)
        {
            Text = text;
        }

        // An occurrence of a recurring appointment, made from the master as it is now.
        internal ScheduleAppointment(DateTime start, DateTime end, RecurrencePattern series, DateTime date)
            : this(start, end)
        {
            this.series = series;
            seriesDate = date;
            ScheduleAppointment m = series.Master;
            if (m != null)
            {
                Text = m.Text;
                Description = m.Description;
                Tag = m.Tag;
                FormatStyle = m.FormatStyle;
                BorderColor = m.BorderColor;
                ImageIndex2 = m.ImageIndex2;
                Reminder.Enabled = m.Reminder.Enabled;
                Reminder.ReminderInterval = m.Reminder.ReminderInterval;
            }
        }

        public object Tag { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get { return end; } }
        public TimeSpan Duration { get { return end - start; } }
        public AppointmentReminder Reminder { get; }
        public AppointmentFormatStyle FormatStyle { get; private set; } = new AppointmentFormatStyle();
        public Color BorderColor { get; set; }
        public int ImageIndex2 { get; set; } = -1;

        // Setting the start keeps the duration.
        public DateTime StartTime
        {
            get { return start; }
            set { end = value + Duration; start = value; }
        }

        /// <summary>The schedule holding the appointment (or its master); null until added.</summary>
        public Schedule Schedule
        {
            get { return series != null ? series.Master?.Schedule : schedule; }
            internal set { schedule = value; }
        }

        public ScheduleAppointment MasterAppointment { get { return series?.Master; } }

        public bool IsRecurring { get { return series != null || pattern != null; } }

        public RecurrenceState RecurrenceState
        {
            get { return series != null ? RecurrenceState.Occurrence : pattern != null ? RecurrenceState.Master : RecurrenceState.NotRecurring; }
        }

        /// <summary>The pattern of a master; a pattern given without dates or times takes them from the appointment.</summary>
        public RecurrencePattern RecurrencePattern
        {
            get { return pattern; }
            set
            {
                pattern = value;
                if (value != null)
                {
                    value.Master = this;
                    if (value.PatternStartDate == DateTime.MinValue)
                    {
                        value.PatternStartDate = StartTime;
                    }
                    if (value.StartTime == TimeSpan.Zero && value.EndTime == TimeSpan.Zero)
                    {
                        value.StartTime = StartTime.TimeOfDay;
                        value.EndTime = StartTime.TimeOfDay + Duration;
                    }
                }
                Schedule?.Invalidate(true);
            }
        }

        public void Move(DateTime start, DateTime end)
        {
            this.start = start;
            this.end = end;
            Schedule?.Invalidate(true);
        }

        /// <summary>Removes the appointment from its schedule; an occurrence is removed from its series only.</summary>
        public void Delete()
        {
            Schedule s = Schedule;
            if (series != null)
            {
                series.Delete(seriesDate);
            }
            else
            {
                s?.Appointments.Remove(this);
            }
            s?.SelectedAppointments.Remove(this);
            s?.Invalidate(true);
        }

        internal static bool Overlaps(ScheduleAppointment a, DateTime from, DateTime to)
        {
            return a.StartTime < to && (a.EndTime > from || a.StartTime >= from);
        }
    }

    public class ScheduleAppointmentCollection : Collection<ScheduleAppointment>
    {
        private readonly Schedule owner;

        internal ScheduleAppointmentCollection(Schedule owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ScheduleAppointment item)
        {
            base.InsertItem(index, item);
            item.Schedule = owner;
            owner.Invalidate(true);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Schedule = null;
            owner.SelectedAppointments.Remove(this[index]);
            base.RemoveItem(index);
            owner.Invalidate(true);
        }

        protected override void ClearItems()
        {
            foreach (ScheduleAppointment a in this)
            {
                a.Schedule = null;
            }
            owner.SelectedAppointments.Clear();
            base.ClearItems();
            owner.Invalidate(true);
        }
    }

    public class AppointmentEventArgs : EventArgs
    {
        public AppointmentEventArgs(ScheduleAppointment appointment)
        {
            Appointment = appointment;
        }

        public ScheduleAppointment Appointment { get; }
    }

    public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);
}
