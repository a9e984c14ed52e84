// Stand-in for the Janus Windows Forms Schedule control (recurrence patterns and the enums), written from the
// project's calls.
using System;
using System.Collections.Generic;

namespace Janus.Windows.Schedule
{
    [Flags]
    public enum ScheduleDayOfWeek
    {
        Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64,
        WorkWeek = Monday | Tuesday | Wednesday | Thursday | Friday
    }

    public enum OccurrenceInMonth
    {
        First = 1, Second, Third, Fourth, Last
    }

    public enum RecurrenceType
    {
        Daily, Weekly, Monthly, Yearly,
        // Nth weekday (or day, with all days in DayOfWeek) of every Interval months.
        MonthNth,
        // Nth weekday (or day) of MonthOfYear every Interval years.
        YearNth,
        MonthNthX, YearNthX
    }

    public enum DailyRecurrenceMode
    {
        Interval,
        Weekday,
        Weekend,
        DaysOfWeek, WeekdaysOnly
    }

    public enum RecurrenceEndMode
    {
        NoEndDate,
        EndByDate
    }

    public class DateRange
    {
        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
    }

    public class RecurrencePattern
    {
        private DateTime patternStart, patternEnd;
        // Occurrences made so far, by date, so that a selected, edited or deleted (null) one stays so.
        private readonly Dictionary<DateTime, ScheduleAppointment> made = new Dictionary<DateTime, ScheduleAppointment>();

        internal ScheduleAppointment Master;

        public int Interval { get; set; } = 1;
        public RecurrenceType RecurrenceType { get; set; }
        public DailyRecurrenceMode DailyRecurrenceMode { get; set; }
        public ScheduleDayOfWeek DayOfWeek { get; set; }
        public int DayOfMonth { get; set; } = 1;
        public int MonthOfYear { get; set; } = 1;
        public OccurrenceInMonth OccurrenceInMonth { get; set; } = OccurrenceInMonth.First;
        public RecurrenceEndMode RecurrenceEndMode { get; set; }
        public TimeSpan StartTime { get; set; }
        // May pass 24 hours: an occurrence ends on a later day.
        public TimeSpan EndTime { get; set; }
        public DateTime PatternStartDate { get { return patternStart; } set { patternStart = value.Date; } }
        public DateTime PatternEndDate { get { return patternEnd; } set { patternEnd = value.Date; } }

        // Changes made between BeginEdit and EndEdit take effect at EndEdit.
        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
            made.Clear();
            Master?.Schedule?.Invalidate(true);
        }

        /// <summary>The first date on or after PatternStartDate that the rule gives, or DateTime.MaxValue.</summary>
        public DateTime GetFirstOccurrenceDate()
        {
            DateTime limit = patternStart.AddYears(Math.Max(Interval, 1) + 1);
            for (DateTime d = patternStart; d < limit; d = d.AddDays(1))
            {
                if (Matches(d))
                {
                    return d;
                }
            }
            return DateTime.MaxValue;
        }

        /// <summary>The occurrences (not deleted) that overlap the range, in date order.</summary>
        public ScheduleAppointment[] GetOccurrences(DateRange range)
        {
            var result = new List<ScheduleAppointment>();
            DateTime from = range.Start.Date.AddDays(-Math.Max(0, (int)Math.Ceiling(EndTime.TotalDays)));
            DateTime d = from > patternStart ? from : patternStart;
            for (; d < range.End && (RecurrenceEndMode == RecurrenceEndMode.NoEndDate || d <= patternEnd); d = d.AddDays(1))
            {
                if (!Matches(d))
                {
                    continue;
                }
                ScheduleAppointment occ;
                if (!made.TryGetValue(d, out occ))
                {
                    made[d] = occ = new ScheduleAppointment(d.Add(StartTime), d.Add(EndTime), this, d);
                }
                if (occ != null && ScheduleAppointment.Overlaps(occ, range.Start, range.End))
                {
                    result.Add(occ);
                }
            }
            return result.ToArray();
        }

        internal void Delete(DateTime date)
        {
            made[date] = null;
        }

        internal static ScheduleDayOfWeek Flag(DateTime d)
        {
            return (ScheduleDayOfWeek)(1 << (int)d.DayOfWeek);
        }

        private bool Matches(DateTime d)
        {
            int every = Math.Max(Interval, 1);
            int months = (d.Year - patternStart.Year) * 12 + d.Month - patternStart.Month;
            int dayOfMonth = Math.Min(DayOfMonth, DateTime.DaysInMonth(d.Year, d.Month));
            switch (RecurrenceType)
            {
                case RecurrenceType.Daily:
                    switch (DailyRecurrenceMode)
                    {
                        case DailyRecurrenceMode.Weekday:
                        case DailyRecurrenceMode.WeekdaysOnly:
                            return (Flag(d) & ScheduleDayOfWeek.WorkWeek) != 0;
                        case DailyRecurrenceMode.Weekend:
                            return (Flag(d) & (ScheduleDayOfWeek.Saturday | ScheduleDayOfWeek.Sunday)) != 0;
                        case DailyRecurrenceMode.DaysOfWeek:
                            return (Flag(d) & DayOfWeek) != 0;
                        default:
                            return (d - patternStart).Days % every == 0;
                    }
                case RecurrenceType.Weekly:
                    return (Flag(d) & DayOfWeek) != 0 && (Schedule.WeekStart(d) - Schedule.WeekStart(patternStart)).Days / 7 % every == 0;
                case RecurrenceType.Monthly:
                    return months % every == 0 && d.Day == dayOfMonth;
                case RecurrenceType.MonthNth:
                case RecurrenceType.MonthNthX:
                    return months % every == 0 && IsNth(d);
                case RecurrenceType.Yearly:
                    return d.Month == MonthOfYear && months / 12 % every == 0 && d.Day == dayOfMonth;
                default:
                    return d.Month == MonthOfYear && months / 12 % every == 0 && IsNth(d);
            }
        }

        // Whether d is the OccurrenceInMonth-th day of its month among the days in DayOfWeek (all seven: the Nth day).
        private bool IsNth(DateTime d)
        {
            if ((Flag(d) & DayOfWeek) == 0)
            {
                return false;
            }
            int before = 0, after = 0;
            for (DateTime x = d.AddDays(1 - d.Day); x.Month == d.Month; x = x.AddDays(1))
            {
                if ((Flag(x) & DayOfWeek) != 0 && x < d)
                {
                    before++;
                }
                else if ((Flag(x) & DayOfWeek) != 0 && x > d)
                {
                    after++;
                }
            }
            return OccurrenceInMonth == OccurrenceInMonth.Last ? after == 0 : before + 1 == (int)OccurrenceInMonth;
        }
    }
}
