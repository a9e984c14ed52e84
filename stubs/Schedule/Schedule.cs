// Stand-in for the Janus Windows Forms Schedule control (the schedule view, its month calendar and its print
// document), written from the project's calls. The views are drawn plainly with GDI+.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.Schedule
{
    public enum ScheduleView { Day, WorkWeek, Week, Month }

    public enum AddNewMode { DoubleClick }

    public enum AllowAppointmentDrag { None, All }

    public enum VisualStyle { Office2007 }

    public enum TimeFormat { Time12, Time24 }

    public enum CalendarSelectionStyle { SyncScheduleView }

    public class Schedule : Control, ISupportInitialize
    {
        private ScheduleView view;
        private DateTime date = DateTime.Today;
        private int scroll;
        private Point down;
        // Where the last paint put each appointment and each day, for hit-testing.
        private readonly List<KeyValuePair<RectangleF, ScheduleAppointment>> boxes = new List<KeyValuePair<RectangleF, ScheduleAppointment>>();
        private readonly List<KeyValuePair<RectangleF, DateTime>> dayCells = new List<KeyValuePair<RectangleF, DateTime>>();
        private float gridTop, slotHeight;   // the half-hour rows of the last paint; no rows (0) in month view
        internal Calendar Calendar;

        public Schedule()
        {
            Appointments = new ScheduleAppointmentCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
        }

        public event EventHandler ViewChanged;
        public event AppointmentEventHandler AppointmentDoubleClick;

        public ScheduleAppointmentCollection Appointments { get; }
        public List<ScheduleAppointment> SelectedAppointments { get; } = new List<ScheduleAppointment>();
        public AddNewMode AddNewMode { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowDayResize { get; set; }
        public bool AllowDragInNonWorkingTime { get; set; }
        public AllowAppointmentDrag AllowAppointmentDrag { get; set; }
        public bool ShowFindAppointmentButtons { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public ImageList ImageList { get; set; }
        public TimeFormat TimeFormat { get; set; }
        public ScheduleDayOfWeek WorkWeek { get; set; } = ScheduleDayOfWeek.WorkWeek;
        public DateTime MinDate { get; set; } = DateTime.MinValue;
        public DateTime MaxDate { get; set; } = DateTime.MaxValue;
        // The least number of weeks the month view shows.
        public int Weeks { get; set; } = 5;

        /// <summary>The first half-hour row shown in the day and week views (16 = 8:00).</summary>
        public int VerticalScrollPosition
        {
            get { return scroll; }
            set { scroll = Math.Max(0, Math.Min(47, value)); Invalidate(); }
        }

        public ScheduleView View
        {
            get { return view; }
            set
            {
                if (view != value)
                {
                    view = value;
                    Changed();
                    ViewChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = (value < MinDate ? MinDate : value > MaxDate ? MaxDate : value).Date; Changed(); }
        }

        public void MoveNext()
        {
            Step(1);
        }

        public void MovePrevious()
        {
            Step(-1);
        }

        /// <summary>The day at the point last clicked (the current date if it was on no day).</summary>
        public DateTime GetDateAt()
        {
            foreach (KeyValuePair<RectangleF, DateTime> c in dayCells)
            {
                if (c.Key.Contains(down))
                {
                    return c.Value;
                }
            }
            return date;
        }

        /// <summary>The start of the half-hour row at the point last clicked (zero in month view).</summary>
        public TimeSpan GetTimeAt()
        {
            if (slotHeight == 0 || down.Y < gridTop)
            {
                return TimeSpan.Zero;
            }
            return TimeSpan.FromMinutes(30 * Math.Min(47, scroll + (int)((down.Y - gridTop) / slotHeight)));
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        internal static DateTime WeekStart(DateTime d)
        {
            return d.Date.AddDays(-(((int)d.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
        }

        /// <summary>The days the current view shows.</summary>
        internal List<DateTime> Days()
        {
            DateTime first = view == ScheduleView.Day ? date : WeekStart(date);
            int count = view == ScheduleView.Day ? 1 : 7;
            if (view == ScheduleView.Month)
            {
                DateTime day1 = date.AddDays(1 - date.Day);
                first = WeekStart(day1);
                count = 7 * Math.Max(Weeks, ((day1 - first).Days + DateTime.DaysInMonth(date.Year, date.Month) + 6) / 7);
            }
            return Enumerable.Range(0, count).Select(i => first.AddDays(i))
                .Where(d => view != ScheduleView.WorkWeek || (RecurrencePattern.Flag(d) & WorkWeek) != 0).ToList();
        }

        /// <summary>Draws the current view into r: on screen it also records where things are, for hit-testing.</summary>
        internal void Draw(Graphics g, Rectangle r, bool screen, bool grayShading)
        {
            List<DateTime> days = Days();
            if (screen)
            {
                boxes.Clear();
                dayCells.Clear();
            }
            using (var pen = new Pen(Color.DarkGray))
            using (var head = new SolidBrush(screen || grayShading ? Color.Gainsboro : Color.White))
            {
                if (view == ScheduleView.Month)
                {
                    DrawMonth(g, r, days, screen, pen, head);
                }
                else if (days.Count > 0)
                {
                    DrawDays(g, r, days, screen, pen, head);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle, true, false);
            base.OnPaint(e);
        }

        /// <summary>
        /// A press only records the point, takes focus and updates the selection, with Control
        /// adding to it rather than replacing it. The class has no mouse-move or mouse-up handling,
        /// so nothing in this stub moves an appointment, whatever AllowAppointmentDrag holds. The
        /// Janus control, by contrast, lets the user drag an appointment to a new time.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            down = e.Location;
            Focus();
            ScheduleAppointment a = HitTest(down);
            if ((ModifierKeys & Keys.Control) == 0)
            {
                SelectedAppointments.Clear();
            }
            if (a != null && !SelectedAppointments.Contains(a))
            {
                SelectedAppointments.Add(a);
            }
            Invalidate();
            base.OnMouseDown(e);
        }

        // A double-click on an appointment raises AppointmentDoubleClick; on an empty slot, DoubleClick.
        protected override void OnDoubleClick(EventArgs e)
        {
            ScheduleAppointment a = HitTest(down);
            if (a == null)
            {
                base.OnDoubleClick(e);
            }
            else
            {
                AppointmentDoubleClick?.Invoke(this, new AppointmentEventArgs(a));
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            VerticalScrollPosition -= e.Delta / 120 * 2;
            base.OnMouseWheel(e);
        }

        private void Step(int n)
        {
            Date = view == ScheduleView.Month ? date.AddMonths(n) : date.AddDays(view == ScheduleView.Day ? n : 7 * n);
        }

        private void Changed()
        {
            Calendar?.Sync();
            Invalidate();
        }

        private ScheduleAppointment HitTest(Point p)
        {
            for (int i = boxes.Count - 1; i >= 0; i--)
            {
                if (boxes[i].Key.Contains(p))
                {
                    return boxes[i].Value;
                }
            }
            return null;
        }

        // The appointments, and the occurrences of the recurring ones, that overlap [from, to), by start.
        private List<ScheduleAppointment> InRange(DateTime from, DateTime to)
        {
            var range = new DateRange(from, to);
            return Appointments.SelectMany(a => a.RecurrencePattern != null ? a.RecurrencePattern.GetOccurrences(range)
                    : ScheduleAppointment.Overlaps(a, from, to) ? new[] { a } : new ScheduleAppointment[0])
                .OrderBy(a => a.StartTime).ToList();
        }

        private string TimeText(DateTime t)
        {
            return t.ToString(TimeFormat == TimeFormat.Time12 ? "h:mm tt" : "HH:mm");
        }

        // Day, work week and week views: a column per day, a row per half hour.
        private void DrawDays(Graphics g, Rectangle r, List<DateTime> days, bool screen, Pen pen, Brush headBrush)
        {
            float head = Font.Height + 6, gutter = g.MeasureString(TimeText(DateTime.Today.AddHours(12)), Font).Width + 6;
            float colW = (r.Width - gutter) / days.Count;
            float slot = screen ? Font.Height + 4 : (r.Height - head) / (48 - scroll);
            float top = r.Top + head;
            if (screen)
            {
                gridTop = top;
                slotHeight = slot;
            }
            var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            g.FillRectangle(headBrush, r.Left, r.Top, r.Width, head);
            for (int s = scroll; s < 48 && top + (s - scroll) * slot < r.Bottom; s++)
            {
                float y = top + (s - scroll) * slot;
                g.DrawLine(pen, s % 2 == 0 ? r.Left : r.Left + gutter, y, r.Right, y);
                if (s % 2 == 0)
                {
                    g.DrawString(TimeText(DateTime.Today.AddMinutes(30 * s)), Font, Brushes.Black, r.Left + 2, y + 1);
                }
            }
            for (int i = 0; i < days.Count; i++)
            {
                DateTime day = days[i];
                float left = r.Left + gutter + i * colW;
                g.DrawLine(pen, left, r.Top, left, r.Bottom);
                g.DrawString(day.ToString("ddd d MMM"), Font, Brushes.Black, new RectangleF(left, r.Top, colW, head), center);
                if (screen)
                {
                    dayCells.Add(new KeyValuePair<RectangleF, DateTime>(new RectangleF(left, top, colW, r.Bottom - top), day));
                }

                // Overlapping appointments share the column side by side.
                List<ScheduleAppointment> apps = InRange(day, day.AddDays(1));
                var laneEnds = new List<DateTime>();
                var lanes = new int[apps.Count];
                for (int k = 0; k < apps.Count; k++)
                {
                    int lane = laneEnds.FindIndex(t => t <= apps[k].StartTime);
                    if (lane < 0)
                    {
                        lane = laneEnds.Count;
                        laneEnds.Add(DateTime.MinValue);
                    }
                    laneEnds[lane] = apps[k].EndTime > apps[k].StartTime.AddMinutes(30) ? apps[k].EndTime : apps[k].StartTime.AddMinutes(30);
                    lanes[k] = lane;
                }
                float w = colW / Math.Max(1, laneEnds.Count);
                g.SetClip(new RectangleF(left, top, colW, r.Bottom - top));
                for (int k = 0; k < apps.Count; k++)
                {
                    DateTime from = apps[k].StartTime > day ? apps[k].StartTime : day;
                    DateTime to = apps[k].EndTime < day.AddDays(1) ? apps[k].EndTime : day.AddDays(1);
                    float y1 = top + ((float)(from - day).TotalMinutes / 30 - scroll) * slot;
                    float y2 = Math.Max(top + ((float)(to - day).TotalMinutes / 30 - scroll) * slot, y1 + slot);
                    DrawBox(g, apps[k], new RectangleF(left + lanes[k] * w + 2, y1, w - 5, y2 - y1), screen, string.Empty);
                }
                g.ResetClip();
            }
        }

        // Month view: a cell per day, an appointment per line.
        private void DrawMonth(Graphics g, Rectangle r, List<DateTime> days, bool screen, Pen pen, Brush headBrush)
        {
            float head = Font.Height + 6, line = Font.Height + 2;
            float w = r.Width / 7f, h = (r.Height - head) / (days.Count / 7);
            if (screen)
            {
                slotHeight = 0;
            }
            var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            g.FillRectangle(headBrush, r.Left, r.Top, r.Width, head);
            for (int i = 0; i < days.Count; i++)
            {
                var cell = new RectangleF(r.Left + i % 7 * w, r.Top + head + i / 7 * h, w, h);
                if (i < 7)
                {
                    g.DrawString(days[i].ToString("dddd"), Font, Brushes.Black, new RectangleF(cell.X, r.Top, w, head), center);
                }
                g.DrawRectangle(pen, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(days[i].ToString(days[i].Day == 1 ? "d MMM" : "%d"), Font, days[i].Month == date.Month ? Brushes.Black : Brushes.Gray, cell.X + 2, cell.Y + 1);
                if (screen)
                {
                    dayCells.Add(new KeyValuePair<RectangleF, DateTime>(cell, days[i]));
                }
                float y = cell.Y + line;
                foreach (ScheduleAppointment a in InRange(days[i], days[i].AddDays(1)))
                {
                    if (y + line > cell.Bottom)
                    {
                        break;
                    }
                    DrawBox(g, a, new RectangleF(cell.X + 2, y, w - 4, line), screen, TimeText(a.StartTime) + " ");
                    y += line + 1;
                }
            }
        }

        private void DrawBox(Graphics g, ScheduleAppointment a, RectangleF rc, bool screen, string prefix)
        {
            AppointmentFormatStyle st = a.FormatStyle;
            bool selected = screen && SelectedAppointments.Contains(a);
            FontStyle style = (st.FontBold == TriState.True ? FontStyle.Bold : 0) | (st.FontItalic == TriState.True ? FontStyle.Italic : 0)
                | (st.FontStrikeout == TriState.True ? FontStyle.Strikeout : 0) | (st.FontUnderline == TriState.True ? FontStyle.Underline : 0);
            using (var back = new SolidBrush(st.BackColor.IsEmpty ? Color.LightSteelBlue : st.BackColor))
            using (var fore = new SolidBrush(st.ForeColor.IsEmpty ? Color.Black : st.ForeColor))
            using (var border = new Pen(selected ? Color.Black : a.BorderColor.IsEmpty ? Color.Gray : a.BorderColor, selected ? 2 : 1))
            using (var font = new Font(Font, style))
            {
                g.FillRectangle(back, rc);
                g.DrawRectangle(border, rc.X, rc.Y, rc.Width, rc.Height);
                float x = rc.X + 2;
                if (ImageList != null && a.ImageIndex2 >= 0 && a.ImageIndex2 < ImageList.Images.Count)
                {
                    int size = (int)Math.Min(16, rc.Height - 2);
                    ImageList.Draw(g, (int)x, (int)rc.Y + 1, size, size, a.ImageIndex2);
                    x += size + 2;
                }
                g.DrawString(prefix + a.Text, font, fore, new RectangleF(x, rc.Y + 1, Math.Max(0, rc.Right - x), rc.Height - 1));
            }
            if (screen)
            {
                boxes.Add(new KeyValuePair<RectangleF, ScheduleAppointment>(rc, a));
            }
        }
    }

    /// <summary>The small month calendar: selecting a day shows it in the schedule, which shows its days here.</summary>
    public class Calendar : MonthCalendar, ISupportInitialize
    {
        private Schedule schedule;
        private bool syncing;

        public CalendarSelectionStyle SelectionStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public Schedule Schedule
        {
            get { return schedule; }
            set
            {
                schedule = value;
                value.Calendar = this;
                Sync();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        internal void Sync()
        {
            List<DateTime> days = schedule.Days();
            if (days.Count > 0)
            {
                syncing = true;
                MaxSelectionCount = Math.Max(MaxSelectionCount, (days[days.Count - 1] - days[0]).Days + 1);
                SelectionRange = new SelectionRange(days[0], days[days.Count - 1]);
                syncing = false;
            }
        }

        protected override void OnDateSelected(DateRangeEventArgs e)
        {
            base.OnDateSelected(e);
            if (!syncing && schedule != null)
            {
                schedule.Date = e.Start;
            }
        }
    }

    /// <summary>Prints the schedule's current view on one page, under a title naming its days.</summary>
    public class SchedulePrintDocument : PrintDocument
    {
        public bool GrayShading { get; set; }
        public Schedule Schedule { get; set; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (Schedule == null)
            {
                return;
            }
            List<DateTime> days = Schedule.Days();
            Rectangle r = e.MarginBounds;
            string title = days.Count == 0 ? string.Empty : days[0].ToLongDateString() + (days.Count > 1 ? " - " + days[days.Count - 1].ToLongDateString() : string.Empty);
            using (var font = new Font(Schedule.Font.FontFamily, Schedule.Font.Size * 1.5f, FontStyle.Bold))
            {
                e.Graphics.DrawString(title, font, Brushes.Black, r.Left, r.Top);
                int titleHeight = (int)font.GetHeight(e.Graphics) + 8;
                Schedule.Draw(e.Graphics, new Rectangle(r.Left, r.Top + titleHeight, r.Width, r.Height - titleHeight), false, GrayShading);
            }
        }
    }
}
