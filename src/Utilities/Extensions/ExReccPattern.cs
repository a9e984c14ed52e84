/*
 * Builds a new RecurrencePattern from an existing one by assigning each of its listed settings,
 * one by one, in a single object initializer.
 */
using Janus.Windows.Schedule;

namespace Utilities.Extensions
{
    public static class ExReccPattern
    {
        /// <summary>
        /// A copy of the pattern's rule and range, belonging to no appointment, that can be edited apart.
        /// </summary>
        public static RecurrencePattern Clone(RecurrencePattern pattern)
        {
            // Only the properties named here are carried over. Any other property keeps the value
            // a new RecurrencePattern starts with, so a setting that must survive the copy has to
            // be added to this list.
            return new RecurrencePattern
            {
                Interval = pattern.Interval,
                RecurrenceType = pattern.RecurrenceType,
                DailyRecurrenceMode = pattern.DailyRecurrenceMode,
                DayOfWeek = pattern.DayOfWeek,
                DayOfMonth = pattern.DayOfMonth,
                MonthOfYear = pattern.MonthOfYear,
                OccurrenceInMonth = pattern.OccurrenceInMonth,
                RecurrenceEndMode = pattern.RecurrenceEndMode,
                StartTime = pattern.StartTime,
                EndTime = pattern.EndTime,
                PatternStartDate = pattern.PatternStartDate,
                PatternEndDate = pattern.PatternEndDate,
            };
        }
    }
}
