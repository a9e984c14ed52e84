/*
 * Turns parsed calendar event records into schedule appointments, one appointment for each record
 * that converts. Each non-null record goes through ProcessAppHelper. That method first normalizes
 * the record's times with FixEventTimes and writes them back into the record. It then builds the
 * appointment, sets the reminder, adds any recurrence through ProcessRecurrence and styles it
 * through UpdateAppointmentAppearance. A record that fails or throws is logged and skipped, so the
 * result can be shorter than the input. The recurrence code reads RepeatPosition as two bytes: the
 * high byte (0xFF00) gives the occurrence in the month and the low byte (0x00FF) gives a
 * day-of-week mask.
 */
namespace Pages.Calendar
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Janus.Windows.Schedule;
    using Logger;
    using Parser.Calendar;

    public static class ConvertIn
    {
        #region Functions

        /// <summary>
        /// The `as` cast only succeeds when the runtime list implements
        /// IList&lt;EventParseInfo&gt;, such as a List&lt;EventParseInfo&gt;. A non-generic list
        /// holding the same records gives null, and so an empty result. The result is a new list,
        /// never null.
        /// </summary>
        public static IList<ScheduleAppointment> Convert(IList items)
        {
            IList<EventParseInfo> evParsed = items as IList<EventParseInfo>;
            
            if (evParsed == null || evParsed.Count == 0)
            {
                return new List<ScheduleAppointment>();
            }

            return Convert(evParsed);
        }

        private static IList<ScheduleAppointment> Convert(IList<EventParseInfo> cnvItems)
        {
            if (cnvItems == null || cnvItems.Count == 0)
            {
                return new List<ScheduleAppointment>();
            }

            // Aggregate seeds a single list, and each step adds to that same list and returns it,
            // so the list is built in input order.
            return cnvItems.Aggregate(
                                     new List<ScheduleAppointment>(), 
                                     (apps, eventData) =>
                                         {
                                             // The try is per record, so one record that throws is
                                             // logged and dropped while the rest still convert.
                                             try
                                             {
                                                 ScheduleAppointment newApp;
                                                 // Null records are skipped without being logged; a
                                                 // false return from the helper also drops the
                                                 // record.
                                                 if (eventData != null && ProcessAppHelper(eventData, out newApp))
                                                 {
                                                     apps.Add(newApp);
                                                 }
                                             }
                                             catch (Exception ex)
                                             {
                                                 EventLogger.WriteEntry(
                                                                        "CM/ RM", 
                                                                        "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                                             }

                                             return apps;
                                         });
        }

        /// <summary>
        /// Any value that no case matches, including First, yields First.
        /// </summary>
        public static OccurrenceInMonth ToOccurrenceInMonth(RepeatOrder repOrder)
        {
            OccurrenceInMonth resOccInMonth = OccurrenceInMonth.First;
            switch (repOrder)
            {
                case RepeatOrder.Second:
                    resOccInMonth = OccurrenceInMonth.Second;
                    break;
                case RepeatOrder.Third:
                    resOccInMonth = OccurrenceInMonth.Third;
                    break;
                case RepeatOrder.Fourth:
                    resOccInMonth = OccurrenceInMonth.Fourth;
                    break;
                case RepeatOrder.Last:
                    resOccInMonth = OccurrenceInMonth.Last;
                    break;
            }

            return resOccInMonth;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true with a styled appointment, or false with the record dropped. Note that the
        /// record passed in is changed in place and is kept on the appointment as its Tag.
        /// </summary>
        private static bool ProcessAppHelper(EventParseInfo evData, out ScheduleAppointment newApp)
        {
            newApp = null;

            DateTime? startTime = evData.EventStart;
            DateTime? endTime = evData.EventEnd;
            DateTime? alarmTime = evData.AlarmTime;

            if (!FixEventTimes(ref startTime, ref endTime, ref alarmTime))
            {
                return false;
            }

            // Writes the normalized times back into the caller's record, so the Tag and any later
            // reader see the fixed values rather than the parsed ones.
            evData.EventStart = startTime;
            evData.EventEnd = endTime;
            evData.AlarmTime = alarmTime;

            try
            {
                // Both times have values after FixEventTimes, so .Value does not throw here; a
                // null or empty Subject becomes String.Empty.
                newApp = new ScheduleAppointment(
                    evData.EventStart.Value, 
                    evData.EventEnd.Value, 
                    String.IsNullOrEmpty(evData.Subject) ? String.Empty : evData.Subject);

                if (evData.AlarmTime.HasValue)
                {
                    newApp.Reminder.Enabled = true;
                    // FixEventTimes keeps the alarm no later than the start, so this interval is
                    // zero or positive: a start of 10:00 with an alarm at 9:45 gives 15 minutes.
                    newApp.Reminder.ReminderInterval = evData.EventStart.Value - evData.AlarmTime.Value;
                }

                if (evData.RepeatType != RepeatType.None)
                {
                    // An unknown RepeatType makes ProcessRecurrence return false, and the whole
                    // record is dropped, not just its recurrence.
                    if (!ProcessRecurrence(evData, newApp))
                    {
                        return false;
                    }

                    if (evData.RepeatUntil.HasValue)
                    {
                        newApp.RecurrencePattern.RecurrenceEndMode = RecurrenceEndMode.EndByDate;

                        // A RepeatUntil earlier than the pattern start pulls the start back to it,
                        // so the end date is never before the start date.
                        if (evData.RepeatUntil < newApp.RecurrencePattern.PatternStartDate)
                        {
                            newApp.RecurrencePattern.PatternStartDate = evData.RepeatUntil.Value;
                        }

                        newApp.RecurrencePattern.PatternEndDate = evData.RepeatUntil.Value;
                    }
                    else
                    {
                        // With no end date, the end date is still set, equal to the start date.
                        newApp.RecurrencePattern.RecurrenceEndMode = RecurrenceEndMode.NoEndDate;
                        newApp.RecurrencePattern.PatternEndDate = newApp.RecurrencePattern.PatternStartDate;
                    }
                }

                newApp.Description = evData.Description;
                // UpdateAppointmentAppearance reads this Tag as EventDataInfo; when the record is
                // not one, the default style is used.
                newApp.Tag = evData;

                UpdateAppointmentAppearance(newApp);

                return true;
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry(
                                       "CM/ RM", 
                                       "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                newApp = null;
                return false;
            }
        }

        /// <summary>
        /// Replaces any existing pattern with a new one. Interval is at least 1: a null, zero or
        /// negative RepeatEvery gives 1, while 3 gives 3.
        /// </summary>
        private static bool ProcessRecurrence(EventParseInfo evData, ScheduleAppointment app)
        {
            if (evData == null || app == null)
            {
                return false;
            }

            int repPos = evData.RepeatPosition ?? 0;
            int repEvery = evData.RepeatEvery ?? 0;

            app.RecurrencePattern = new RecurrencePattern();
            app.RecurrencePattern.Interval = Math.Max(repEvery, 1);

            switch (evData.RepeatType)
            {
                case RepeatType.Daily:
                    app.RecurrencePattern.RecurrenceType = RecurrenceType.Daily;
                    app.RecurrencePattern.DailyRecurrenceMode = DailyRecurrenceMode.Interval;

                    // A non-zero position switches daily recurrence from an interval to the days
                    // in the low-byte mask.
                    if (repPos != 0)
                    {
                        app.RecurrencePattern.DailyRecurrenceMode = DailyRecurrenceMode.DaysOfWeek;
                        ScheduleDayOfWeek schedDayOfWeek;
                        // A day mask that has Saturday together with Sunday or Friday is treated
                        // as work days; any other non-zero mask keeps DaysOfWeek mode, on the
                        // mask's days.
                        if (ParseScheduleDayOfWeek(repPos, out schedDayOfWeek) && (schedDayOfWeek & ScheduleDayOfWeek.Saturday) != 0)
                        {
                            if ((schedDayOfWeek & ScheduleDayOfWeek.Sunday) != 0 || (schedDayOfWeek & ScheduleDayOfWeek.Friday) != 0)
                            {
                                app.RecurrencePattern.DailyRecurrenceMode = DailyRecurrenceMode.Weekday;
                            }
                        }
                        // If the low byte is zero (position 0x0200, say), schedDayOfWeek keeps the
                        // Monday default from ParseScheduleDayOfWeek.
                        app.RecurrencePattern.DayOfWeek = schedDayOfWeek;
                    }

                    break;
                case RepeatType.Weekly:
                    app.RecurrencePattern.RecurrenceType = RecurrenceType.Weekly;
                    // A non-zero position is cast whole, high byte included. Otherwise the start's
                    // weekday is shifted into a bit, so a Wednesday start (DayOfWeek 3) gives mask
                    // 8.
                    app.RecurrencePattern.DayOfWeek = repPos != 0 ? (ScheduleDayOfWeek)repPos : (ScheduleDayOfWeek)(1 << (int)evData.EventStart.Value.DayOfWeek);
                    break;
                case RepeatType.Monthly:
                    // Any high-byte value selects an nth-occurrence pattern on AllDaysOfWeek.All,
                    // ignoring the low byte. Otherwise the pattern repeats on the start's day of
                    // the month, for example the 15th.
                    if (repPos != 0 && 0 < (repPos & 0xFF00))
                    {
                        OccurrenceInMonth occMonth;
                        ParseOccurrenceInMonth(repPos, out occMonth);
                        app.RecurrencePattern.RecurrenceType = RecurrenceType.MonthNth;
                        app.RecurrencePattern.DayOfWeek = AllDaysOfWeek.All;
                        app.RecurrencePattern.OccurrenceInMonth = occMonth;
                    }
                    else
                    {
                        app.RecurrencePattern.RecurrenceType = RecurrenceType.Monthly;
                        app.RecurrencePattern.DayOfMonth = evData.EventStart.Value.Day;
                    }

                    break;
                // Both bytes come from the position when both are set; otherwise
                // ParseRepeatPositionField derives them from the appointment's start.
                case RepeatType.OrderedWeekly:
                    app.RecurrencePattern.RecurrenceType = RecurrenceType.MonthNth;
                    ParseRepeatPositionField(app, repPos);
                    break;
                case RepeatType.Yearly:
                    // The month always comes from the start date, for both yearly forms below.
                    app.RecurrencePattern.MonthOfYear = evData.EventStart.Value.Month;

                    if (repPos != 0 && 0 < (repPos & 0xFF00))
                    {
                        OccurrenceInMonth occInMonth2;
                        ParseOccurrenceInMonth(repPos, out occInMonth2);
                        app.RecurrencePattern.RecurrenceType = RecurrenceType.YearNth;
                        app.RecurrencePattern.DayOfWeek = AllDaysOfWeek.All;
                        app.RecurrencePattern.OccurrenceInMonth = occInMonth2;
                    }
                    else
                    {
                        app.RecurrencePattern.RecurrenceType = RecurrenceType.Yearly;
                        app.RecurrencePattern.DayOfMonth = evData.EventStart.Value.Day;
                    }

                    break;
                case RepeatType.OrderedMonthly:
                    // Like OrderedWeekly, except the pattern is yearly and tied to the start's
                    // month.
                    app.RecurrencePattern.RecurrenceType = RecurrenceType.YearNth;
                    app.RecurrencePattern.MonthOfYear = evData.EventStart.Value.Month;
                    ParseRepeatPositionField(app, repPos);
                    break;
                default:
                    // Any other repeat type rejects the record.
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Public, so it can restyle an appointment after its Tag changes. The Default entry is the
        /// fallback, so it must be present in EventTypesDescrDict. Colors, the four font flags and
        /// ImageIndex2 are all copied from the chosen description.
        /// </summary>
        public static void UpdateAppointmentAppearance(ScheduleAppointment _ScheduleApp)
        {
            if (_ScheduleApp == null)
            {
                return;
            }

            EventTypeDescr evDescr = EventTypeDescr.EventTypesDescrDict[EventSubType.Default];

            EventDataInfo evData = _ScheduleApp.Tag as EventDataInfo;
            if (evData != null && EventTypeDescr.EventTypesDescrDict.ContainsKey(evData.SubType))
            {
                evDescr = EventTypeDescr.EventTypesDescrDict[evData.SubType];
            }

            _ScheduleApp.FormatStyle.BackColor = evDescr.BackColor;
            _ScheduleApp.BorderColor = evDescr.BorderColor;
            _ScheduleApp.FormatStyle.ForeColor = evDescr.ForeColor;
            _ScheduleApp.FormatStyle.FontBold = BoolToTriState(evDescr.FontBold);
            _ScheduleApp.FormatStyle.FontItalic = BoolToTriState(evDescr.FontItalic);
            _ScheduleApp.FormatStyle.FontStrikeout = BoolToTriState(evDescr.FontStrikeout);
            _ScheduleApp.FormatStyle.FontUnderline = BoolToTriState(evDescr.FontUnderline);
            _ScheduleApp.ImageIndex2 = evDescr.ImageIndex;
        }

        public static TriState BoolToTriState(bool b)
        {
            return (b == true) ? TriState.True : TriState.False;
        }
        #endregion

        /// <summary>
        /// The high byte is kept in place, not shifted: a position of 0x0304 gives 0x0300, which is
        /// cast to RepeatOrder. A zero high byte returns false and leaves First.
        /// </summary>
        private static bool ParseOccurrenceInMonth(int repeatPosition, out OccurrenceInMonth occMonth)
        {
            occMonth = OccurrenceInMonth.First;
            int val = repeatPosition & 0xFF00;
            if (0 >= val)
            {
                return false;
            }

            occMonth = ConvertIn.ToOccurrenceInMonth((RepeatOrder)val);

            return true;
        }

        /// <summary>
        /// Keeps only the low byte, so 0x0304 gives the mask 0x04. A zero low byte returns false
        /// and leaves Monday.
        /// </summary>
        private static bool ParseScheduleDayOfWeek(int repeatPosition, out ScheduleDayOfWeek scheduleDayOfWeek)
        {
            scheduleDayOfWeek = ScheduleDayOfWeek.Monday;

            int val = repeatPosition & 0x00FF;
            if (0 >= val)
            {
                return false;
            }

            scheduleDayOfWeek = (ScheduleDayOfWeek)val;

            return true;
        }

        /// <summary>
        /// Returns true for any non-null appointment. It needs RecurrencePattern to be set already,
        /// which ProcessRecurrence does first.
        /// </summary>
        private static bool ParseRepeatPositionField(ScheduleAppointment scheduleApp, int repeatPosition)
        {
            if (scheduleApp == null)
            {
                return false;
            }

            if (IsRepeatPositionValid(repeatPosition))
            {
                OccurrenceInMonth occurInMonth;
                ParseOccurrenceInMonth(repeatPosition, out occurInMonth);
                scheduleApp.RecurrencePattern.OccurrenceInMonth = occurInMonth;

                ScheduleDayOfWeek schedDayOfWeek;
                ParseScheduleDayOfWeek(repeatPosition, out schedDayOfWeek);
                scheduleApp.RecurrencePattern.DayOfWeek = schedDayOfWeek;
            }
            else
            {
                // With an incomplete position, the weekday bit and the occurrence both come from
                // the appointment's start time.
                scheduleApp.RecurrencePattern.DayOfWeek = (ScheduleDayOfWeek)(1 << (int)scheduleApp.StartTime.DayOfWeek);
                OccurrenceInMonth occMonth;
                DateToOccurrenceInMonth(scheduleApp.StartTime, out occMonth);
                scheduleApp.RecurrencePattern.OccurrenceInMonth = occMonth;
            }

            return true;
        }

        private static bool IsRepeatPositionValid(int repeatPosition)
        {
            // Both bytes must be non-zero: 0x0304 is valid, while 0x0300 and 0x0004 are not.
            if (repeatPosition == 0 || 0 >= (repeatPosition & 0xFF00) || 0 >= (repeatPosition & 0x00FF))
            {
                return false;
            }

            return true;
        }

        private static void DateToOccurrenceInMonth(DateTime dateTime, out OccurrenceInMonth occurrenceInMonth)
        {
            occurrenceInMonth = OccurrenceInMonth.First;

            // The nth seven days of the month hold the nth occurrence of the date's weekday: Monday
            // 2 March 2020 is the first Monday, and a day from the 29th on is the fifth, the last.
            int occ = (dateTime.Day - 1) / 7 + 1;
            if (0 >= occ)
            {
                occ = 1;
            }

            // The last day of the month maps to Last, whatever its count.
            occurrenceInMonth = (dateTime.Day == DateTime.DaysInMonth(dateTime.Year, dateTime.Month)) ? OccurrenceInMonth.Last : (OccurrenceInMonth)occ;
        }

        /// <summary>
        /// Computes the ISO-8601 week number.
        /// </summary>
        /// <param name="dt">The date.</param>
        /// <returns>The ISO-8601 week number.</returns>
        private static int Iso8601WeekNumber(DateTime dt)
        {
            // The week count comes from the current culture's calendar, with weeks starting on
            // Monday and week one being the first with four days in the new year.
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// At least one DateTime should be defined in event, manage behaviour if one or all are undefined
        /// </summary>
        private static bool FixEventTimes(ref DateTime? startTime, ref DateTime? endTime, ref DateTime? alarmTime)
        {
            // Leaves every record with both times set and returns true. With neither time set,
            // both become now; with exactly one set, it is copied to the other. The alarm is
            // dropped in either case.
            bool sd = startTime.HasValue;
            bool ed = endTime.HasValue;

            if (!sd && !ed)
            {
                endTime = startTime = DateTime.Now;
                alarmTime = null;
                return true;
            }
            else if (sd ^ ed)
            {
                if (sd)
                {
                    endTime = startTime;
                }
                else
                {
                    startTime = endTime;
                }

                alarmTime = null;
            }

            // An end earlier than the start is raised to the start: a start at 10:00 with an end
            // at 9:00 ends at 10:00.
            if (endTime < startTime)
            {
                endTime = startTime;
            }

            // A later alarm is pulled back to the start. A null alarm compares false and stays
            // null.
            if (startTime < alarmTime)
            {
                alarmTime = startTime;
            }

            return true;
        }
    }
}
