using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Janus.Windows.Schedule;
using Localization.Properties;
using Parser.Calendar;
using Logger;
using Utilities;

namespace Pages.Calendar
{
    /// <summary>
    /// Turns Janus scheduler appointments into calendar parser items ready to be written to the
    /// phone.
    /// </summary>
    public static class ConvertOut
    {
        /// <summary>
        /// obtain offset from GMT in minutes
        /// </summary>
        private static int GmtOffset
        {
            get
            {
                // -1 marks the offset as not yet computed, so it is calculated once and then
                // cached for the life of the process.
                if (-1 == _GmtOffset)
                {
                    // Local time minus UTC gives the zone offset in minutes, for example 120 for
                    // UTC+2. It is taken at first use, so a daylight saving change later in the
                    // session is not picked up.
                    _GmtOffset = (int) (DateTime.Now - DateTime.UtcNow).TotalMinutes;
                }
                return _GmtOffset;
            }
        }

        /// <summary>
        /// Convert collection of scheduler items to the event parser base item
        /// </summary>
        /// <param name="items">Collection of scheduler items</param>
        /// <returns>collection of items</returns>
        public static IList<EventParseInfo> Convert(IList<ScheduleAppointment> items)
        {
            // An empty list is returned, never null, so callers can enumerate the result without a
            // check.
            List<EventParseInfo> scheduleResult = new List<EventParseInfo>();
            if (null == items || items.Count == 0)
            {
                return scheduleResult;
            }
            try
            {
                // Appointments whose Tag is not an EventDataInfo are skipped, so the result can
                // hold fewer items than the input.
                scheduleResult = items.Aggregate(new List<EventParseInfo>(), (seed, item) =>
                                                                                 {
                                                                                     EventDataInfo scheduleTag =
                                                                                         item.Tag as EventDataInfo;
                                                                                     if (null == scheduleTag)
                                                                                     {
                                                                                         return seed;
                                                                                     }
                                                                                     EventParseInfo calItem =
                                                                                         new EventParseInfo();
                                                                                     // Add calendar event item
                                                                                     calItem.Type = scheduleTag.Type;
                                                                                     calItem.SubType = scheduleTag.SubType;
                                                                                     calItem.Vibrator =
                                                                                         scheduleTag.Vibrator;
                                                                                     // AlarmTime is set only while the reminder is
                                                                                     // enabled; otherwise it keeps the default from
                                                                                     // EventParseInfo.
                                                                                     if (item.Reminder.Enabled)
                                                                                     {
                                                                                         calItem.AlarmTime =
                                                                                             item.Reminder.
                                                                                                 GetReminderDateTime();
                                                                                     }
                                                                                     calItem.TaskCompletedDate =
                                                                                         scheduleTag.TaskCompletedDate;
                                                                                     calItem.Status = scheduleTag.Status;
                                                                                     calItem.Priority =
                                                                                         scheduleTag.Priority;
                                                                                     calItem.Location =
                                                                                         scheduleTag.Location;
                                                                                     calItem.Description =
                                                                                         item.Description;
                                                                                     calItem.Subject = item.Text;
                                                                                     // Repeat data is written only when a pattern exists
                                                                                     // and the appointment is flagged as recurring,
                                                                                     // because WriteReccurence reads the pattern without
                                                                                     // a null check.
                                                                                     if (null !=
                                                                                         item.RecurrencePattern &&
                                                                                         item.IsRecurring)
                                                                                     {
                                                                                         WriteReccurence(calItem, item);
                                                                                     }
                                                                                     // Start and end are copied from the appointment
                                                                                     // itself, after any recurrence handling, so they
                                                                                     // describe the first instance.
                                                                                     calItem.EventEnd = item.EndTime;
                                                                                     calItem.EventStart = item.StartTime;
                                                                                     seed.Add(calItem);
                                                                                     return seed;
                                                                                 });
            }
            catch
            {
                // we can ignore this error
            }
            // If any item throws, the exception is swallowed and the list assigned before the call
            // is returned, which is the empty list. Nothing is partly converted.
            return scheduleResult;
        }

        /// <summary>
        /// Write recurrence into calendar event info
        /// </summary>
        /// <param name="evInfo">calendar event info to write reccurrence into it</param>
        /// <param name="app">schedule appointment</param>
        private static void WriteReccurence(EventParseInfo evInfo, ScheduleAppointment app)
        {
            // Flags the item as repeating before the type-specific fields are filled.
            evInfo.IsRecurring = true;
            if (RecurrenceEndMode.EndByDate == app.RecurrencePattern.RecurrenceEndMode)
            {
                // The pattern's end date is first brought onto its last real occurrence.
                // RepeatUntil then adds the end time to it, for example an end date of the
                // 10th midnight plus 18:30 gives the 10th at 18:30.
                FixPatternEndDate(app.RecurrencePattern);
                evInfo.RepeatUntil = app.RecurrencePattern.PatternEndDate.Add(app.RecurrencePattern.EndTime);
            }
           
            evInfo.RepeatType = RecurrenceTypeEnum.ToRepeatType(app.RecurrencePattern.RecurrenceType);
            switch (app.RecurrencePattern.RecurrenceType)
            {
                case RecurrenceType.Daily:
                    {
                        // Work-day mode is encoded as a day bitmask in RepeatPosition, not as an
                        // interval. Sunday|Saturday is the start value, and it is replaced by
                        // WorkWeek only when the mode also equals WeekdaysOnly.
                        if (DailyRecurrenceMode.Weekday == app.RecurrencePattern.DailyRecurrenceMode)
                        {
                            ScheduleDayOfWeek dayOfWeek = (ScheduleDayOfWeek.Sunday |
                                                      ScheduleDayOfWeek.Saturday);
                            if (DailyRecurrenceMode.WeekdaysOnly ==
                                app.RecurrencePattern.DailyRecurrenceMode)
                            {
                                dayOfWeek = ScheduleDayOfWeek.WorkWeek;
                            }
                            evInfo.RepeatPosition = (Int32) dayOfWeek;
                        }
                        else
                        {
                            evInfo.RepeatEvery = app.RecurrencePattern.Interval;
                            // A days-of-week pattern keeps its days in the mask.
                            if (DailyRecurrenceMode.DaysOfWeek == app.RecurrencePattern.DailyRecurrenceMode)
                            {
                                evInfo.RepeatPosition = (Int32) app.RecurrencePattern.DayOfWeek;
                            }
                        }
                    }
                    break;
                case RecurrenceType.Weekly:
                    {
                        evInfo.RepeatEvery = app.RecurrencePattern.Interval;
                        // The weekly day set is passed through as the Janus ScheduleDayOfWeek flag
                        // value.
                        evInfo.RepeatPosition = (Int32) app.RecurrencePattern.DayOfWeek;
                    }
                    break;
                case RecurrenceType.Monthly:
                case RecurrenceType.MonthNth:
                case RecurrenceType.MonthNthX:
                    {
                        // The nth kinds carry a weekday plus an occurrence in the month.
                        // Both are OR-ed into one RepeatPosition, so the two value ranges must not
                        // overlap.
                        if (RecurrenceType.Monthly != app.RecurrencePattern.RecurrenceType && null != app.RecurrencePattern)
                        {   // it is a typo in Janus componont contruction 
                            // MonthNthX has int as a value RepeatPosition that is an error
                            evInfo.RepeatPosition = (Int32) app.RecurrencePattern.DayOfWeek |
                                                    (Int32) OccurrenceInMonthEnum.ToRepeatOrder(
                                                        app.RecurrencePattern.OccurrenceInMonth);
                        }
                        evInfo.RepeatEvery = app.RecurrencePattern.Interval;
                    }
                    break;
                case RecurrenceType.Yearly:
                case RecurrenceType.YearNth:
                case RecurrenceType.YearNthX:
                    {
                        if (RecurrenceType.Yearly != app.RecurrencePattern.RecurrenceType && null != app.RecurrencePattern)
                        {   // it is a typo in Janus componont contruction 
                            // YearNthX has int as a value RepeatPosition that is an error
                            evInfo.RepeatPosition = (Int32) app.RecurrencePattern.DayOfWeek |
                                                    (Int32)OccurrenceInMonthEnum.ToRepeatOrder(
                                                        app.RecurrencePattern.OccurrenceInMonth);
                        }
                        evInfo.RepeatEvery = app.RecurrencePattern.Interval;
                    }
                    break;
            }
        }

        private static int _GmtOffset = -1; // is not initialized
        /// <summary>
        /// It may be necessarly sometime Outlook event has ill defined PatternEndDate for calendar parse usage
        /// PatternEndDate = RecurrenceEndMode.EndByDate so we have to find END date for this
        /// reccurrence pattern by direct analysis of it
        /// </summary>
        /// <param name="recurrPattern">Pattern to fix date</param>
        /// <remarks>Taken from CM code</remarks>
        private static void FixPatternEndDate(RecurrencePattern recurrPattern)
        {
            if (null == recurrPattern)
            {
                return;
            }
            // A missing end date (min or max) falls back to the start date, and occurrences are
            // not scanned.
            if (DateTime.MaxValue == recurrPattern.PatternEndDate || DateTime.MinValue == recurrPattern.PatternEndDate)
            {
                recurrPattern.PatternEndDate = recurrPattern.PatternStartDate;
                return; // leave as is
            }
            try
            {
                DateTime firstOccurrenceDt = recurrPattern.GetFirstOccurrenceDate();
                if (DateTime.MaxValue == firstOccurrenceDt || DateTime.MinValue == firstOccurrenceDt)
                {
                    return;
                }
                // The range runs one day past the end date so that occurrences on the end date
                // itself are included.
                DateRange dtr = new DateRange(firstOccurrenceDt,
                                              recurrPattern.PatternEndDate.AddDays(1.0));
                ScheduleAppointment[] apps = recurrPattern.GetOccurrences(dtr);
                // Last find last occurrence 
                if (null == apps || apps.Length == 0)
                {
                    return;
                }
                // The last occurrence returned is taken as the real end. The end date becomes the
                // day it starts on, at midnight, and the end time its end counted from that day,
                // which passes 24 hours when it ends on a later day.
                ScheduleAppointment app = apps[apps.Length - 1];
                if (null == app)
                {
                    return;
                }
                recurrPattern.PatternEndDate = app.StartTime.Date;
                recurrPattern.EndTime = app.EndTime - app.StartTime.Date;
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the pattern is left as it was.
                EventLogger.WriteEntry("CM/ RM", string.Format("Message:\r\n{0}\r\nStackTrace:\r\n{1}", ex.Message, ex.StackTrace));
            }
            
        }
    }
}
