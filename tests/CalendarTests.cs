/*
 * Tests for the calendar page, run against a pack built from three parsed events: an appointment
 * with an alarm, a weekly call and a monthly task that repeats until the end of the year. Each
 * test goes through the page's menus, toolbars, grid and schedule the way a user would. Dialogs
 * the page opens modally are filled in by handlers registered with Ui.Answer before the click that
 * opens them. Message boxes are closed through Ui.CloseMessageBox and their texts collected, so a
 * test can count refusals. Private events and fields are reached by reflection, and the shared
 * settings are put back to their defaults before any test depends on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Janus.Windows.Schedule;
using Pages;
using Pages.Calendar;
using Parser.Calendar;
using Utilities;
using Xunit;

namespace Tests
{
    public class CalendarTests : PageTests<CalendarPage>
    {
        /// <summary>
        /// Lets reflection reach the page's and the schedule's private instance fields, such as
        /// m_CurrentView and the AppointmentDoubleClick event.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly Schedule schedule;

        public CalendarTests()
        {
            // Each test starts from a fresh pack of the three events below. The page is opened
            // with the view mode reset in the shared settings, so a mode saved by another test
            // does not carry over.
            Ui.NewPack(eType.Calendar, Events(), 1, 3);
            ContentManager.Configuration.Properties.Settings.Default.CalendarViewMode = 0;
            Open(3);
            schedule = Ui.Find<Schedule>(page);
            // 2 March 2020 is a Monday, and both recurring events start on it, so the weekly call
            // and the monthly task each begin their series in the first displayed week.
            schedule.Date = new DateTime(2020, 3, 2);
        }

        /// <summary>
        /// Three events, in the order the grid and the schedule list them. The weekly call's
        /// recurrence text is asserted to read Monday and Wednesday. The task's RepeatUntil is 31
        /// December at 15:00.
        /// </summary>
        private static List<EventParseInfo> Events()
        {
            return new List<EventParseInfo>
            {
                new EventParseInfo { Subject = "Dentist", Description = "Check-up", Location = "Clinic", SubType = EventSubType.Meeting, EventStart = new DateTime(2020, 3, 3, 10, 0, 0), EventEnd = new DateTime(2020, 3, 3, 11, 0, 0), AlarmTime = new DateTime(2020, 3, 3, 9, 45, 0) },
                new EventParseInfo { Subject = "Team call", SubType = EventSubType.PhoneCall, EventStart = new DateTime(2020, 3, 2, 9, 0, 0), EventEnd = new DateTime(2020, 3, 2, 9, 30, 0), RepeatType = RepeatType.Weekly, RepeatPosition = 10, RepeatEvery = 1 },
                // A monthly task on the first Monday, as a phone gives it: the position is left to the start date.
                new EventParseInfo { Subject = "Report", Type = EventType.Task, Priority = Priority.High, Status = Status.InProgress, EventStart = new DateTime(2020, 3, 2, 14, 0, 0), EventEnd = new DateTime(2020, 3, 2, 15, 0, 0), RepeatType = RepeatType.OrderedWeekly, RepeatUntil = new DateTime(2020, 12, 31, 15, 0, 0) },
            };
        }

        private ScheduleAppointment App(string subject)
        {
            // Single throws if the subject is missing or appears twice, so every subject a test
            // adds must be unique.
            return schedule.Appointments.Single(a => a.Text == subject);
        }

        private static void ClickToolBar(Control root, string toolbar, string button)
        {
            var bar = Ui.Find<ToolBar>(root, toolbar);
            // Raises the toolbar's protected click handler directly with the named button, as a
            // user click would, without needing the form on screen.
            Ui.Invoke(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons.Cast<ToolBarButton>().Single(b => b.Name == button)));
        }

        private void ShowEvents(bool events)
        {
            Ui.MenuItem(page, events ? "menuEventsView" : "menuScheduleView").PerformClick();
            // Pumps messages so the view switch has taken effect before the test reads visibility
            // or grid rows.
            Ui.Pump();
        }

        private static void SaveAppointment(AppointmentForm f, string subject)
        {
            if (subject != null)
                Ui.Find<TextBox>(f, "m_SubjectTextBox").Text = subject;
            // Clicks the save button of the appointment form. A null subject keeps the text
            // already in the form.
            ClickToolBar(f, "m_AppointmentToolbar", "toolBarButton1");
        }

        private void DoubleClick(ScheduleAppointment app)
        {
            ((AppointmentEventHandler)typeof(Schedule).GetField("AppointmentDoubleClick", Any).GetValue(schedule))(schedule, new AppointmentEventArgs(app));
        }

        private void DoubleClickRow(int row)
        {
            var view = Ui.Find<DataGridView>(grid);
            // The row is counted back from the end of the view, so rows the view holds beyond the
            // grid's data rows are skipped. With 4 view rows and 3 grid rows, row 2 maps to view
            // row 3.
            Ui.Invoke(view, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, view.RowCount - grid.RowCount + row));
        }

        private ScheduleAppointment Occurrence(string subject, DateTime day)
        {
            // Asks the master's pattern for the occurrences in one day. Single requires exactly
            // one, which holds for the weekly series on a Monday or Wednesday.
            return App(subject).RecurrencePattern.GetOccurrences(new DateRange(day, day.AddDays(1))).Single();
        }

        private static void SetTimes(AppointmentForm f, DateTime start, DateTime end)
        {
            Func<string, Janus.Windows.CalendarCombo.CalendarCombo> combo = name => Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(f, name);
            combo("_EventStartDateCombo").Value = start.Date;
            // The end date is set twice. It is first put a day after the start while the two times
            // are set, and then put to the end's own date. This way both times are entered while
            // the end date lies after the start date.
            combo("_EventEndDateCombo").Value = start.Date.AddDays(1);
            combo("_EventStartTimeCombo").Value = start;
            combo("_EventEndTimeCombo").Value = end;
            combo("_EventEndDateCombo").Value = end.Date;
        }

        /// <summary>
        /// Adds an appointment on Tuesday 10 March 2020, 10:00 to 10:30, with the recurrence the form is given.
        /// </summary>
        private RecurrencePattern AddRecurring(string subject, Action<RecurrenceForm> fill)
        {
            // The recurrence handler is registered first but runs second. Button 3 of the
            // appointment form opens the recurrence form, fill sets it up, and OK accepts it. Only
            // then is the appointment saved. The pattern returned is the master's, found by
            // subject.
            using (Ui.Answer<RecurrenceForm>(r => { fill(r); Ui.Find<Button>(r, "btnOK").PerformClick(); }))
            using (Ui.Answer<AppointmentForm>(f =>
            {
                SetTimes(f, new DateTime(2020, 3, 10, 10, 0, 0), new DateTime(2020, 3, 10, 10, 30, 0));
                ClickToolBar(f, "m_AppointmentToolbar", "toolBarButton3");
                SaveAppointment(f, subject);
            }))
                Ui.MenuItem(page, "menuNewApp").PerformClick();
            return App(subject).RecurrencePattern;
        }

        private static void Check(Control form, string name)
        {
            Ui.Find<RadioButton>(form, name).Checked = true;
        }

        private static DateTime[] Starts(RecurrencePattern pattern)
        {
            // Lists occurrence starts over three whole years, so open-ended patterns give a finite
            // array and the bounded ones can be checked to their end.
            return pattern.GetOccurrences(new DateRange(new DateTime(2020, 1, 1), new DateTime(2023, 1, 1))).Select(a => a.StartTime).ToArray();
        }

        [Fact]
        public void ScheduleShowsItsViewsAndMovesByViewSteps()
        {
            // Each view button is paired with the date move that one press of Next must make. Work
            // days moves a whole week, just like Week.
            var steps = new Dictionary<string, Func<DateTime, DateTime>>
            {
                { "btnDay", d => d.AddDays(1) }, { "btnWorkDays", d => d.AddDays(7) }, { "btnWeek", d => d.AddDays(7) }, { "btnMonth", d => d.AddMonths(1) },
            };
            foreach (var step in steps)
            {
                ClickToolBar(page, "m_CalendarToolbar", step.Key);
                // Exactly one toolbar button stays pushed: the view just chosen.
                Assert.Equal(new[] { step.Key }, Ui.Find<ToolBar>(page).Buttons.Cast<ToolBarButton>().Where(b => b.Pushed).Select(b => b.Name));
                var date = schedule.Date;
                ClickToolBar(page, "m_CalendarToolbar", "btnNext");
                Assert.Equal(step.Value(date), schedule.Date);
                ClickToolBar(page, "m_CalendarToolbar", "btnPrev");
                // Prev must undo Next exactly. For example, the month step goes from 2 March to 2
                // April and back.
                Assert.Equal(date, schedule.Date);
            }
            // Month was the last view in the loop, so it is still shown, with five weeks on
            // screen.
            Assert.Equal(ScheduleView.Month, schedule.View);
            Assert.Equal(5, schedule.Weeks);
            Assert.True(Ui.MenuItem(page, "menuPrint").Enabled);
        }

        [Fact]
        public void EventsListShowsEachAppointmentWithItsRecurrenceText()
        {
            ShowEvents(true);
            // The page's current view is read from its private field, because the test checks the
            // page's own state as well as what is visible.
            Assert.Equal("Events", typeof(CalendarPage).GetField("m_CurrentView", Any).GetValue(page).ToString());
            Assert.True(grid.Visible);
            Assert.False(schedule.Visible);
            var rows = grid.GetDataRows();
            Assert.Equal(new[] { "Dentist", "Team call", "Report" }, rows.Select(r => ((Wpf.Other.Aggregated<ScheduleAppointment>)r.DataRow).Item.Text));
            // The event rows come in pack order. Their check boxes reflect each item's checked
            // state in the pack: the call is unchecked.
            Assert.Equal(new[] { true, false, true }, rows.Select(r => ((Wpf.Other.Aggregated<ScheduleAppointment>)r.DataRow).IsChecked));
            var text = rows.Select(r => r.Cells["Item.RecurrencePattern"].Text).ToList();
            // The appointment with no pattern shows an empty recurrence cell, not a placeholder
            // text.
            Assert.Equal(string.Empty, text[0]);
            Assert.StartsWith("Occurs every Monday, Wednesday effective", text[1]);
            Assert.StartsWith("Occurs every first Monday of every month effective", text[2]);
            Assert.Contains("until", text[2]);
            ShowEvents(false);
            Assert.True(schedule.Visible);
        }

        [Fact]
        public void NewAndDoubleClickAddAppointmentsAndAnEndBeforeTheStartIsRefused()
        {
            var boxes = new List<string>();
            var refusedOpen = false;
            using (Ui.Answer<AppointmentForm>(f =>
            {
                Ui.Find<TextBox>(f, "m_SubjectTextBox").Text = "Lunch";
                // The end at 9:00 is before the start at 10:00. Saving must show one message box
                // and leave the form open.
                SetTimes(f, new DateTime(2020, 3, 10, 10, 0, 0), new DateTime(2020, 3, 10, 9, 0, 0));
                using (Ui.CloseMessageBox(boxes))
                    SaveAppointment(f, null);
                refusedOpen = f.Visible;
                // With the end moved to 11:00, the second save is accepted and the form closes.
                Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(f, "_EventEndTimeCombo").Value = new DateTime(2020, 3, 10, 11, 0, 0);
                SaveAppointment(f, null);
            }))
                Ui.MenuItem(page, "menuNewApp").PerformClick();
            Assert.True(refusedOpen);
            Assert.Single(boxes);
            // Three loaded events plus Lunch. The page count and the schedule both reach four, and
            // the page is marked for saving.
            Assert.Equal(4, page.Count);
            Assert.Equal(4, schedule.Appointments.Count);
            Assert.Equal(new DateTime(2020, 3, 10, 10, 0, 0), App("Lunch").StartTime);
            Assert.True(page.SerializationRequired);

            // A left click at (1,1) is sent before the double click, so the new appointment gets a
            // time slot under the pointer.
            Ui.Invoke(schedule, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
            using (Ui.Answer<AppointmentForm>(f => SaveAppointment(f, "Gym")))
                Ui.Invoke(schedule, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(5, page.Count);
            // Grid indexes start at 1, so the fifth row's index is 5.
            Assert.Equal(5, ((Wpf.Other.Aggregated<ScheduleAppointment>)grid.GetDataRows()[4].DataRow).Index);
            // An appointment made by double click, with no type chosen, is stored as a general
            // event.
            Assert.Equal(EventSubType.GeneralEvent, ((EventDataInfo)App("Gym").Tag).SubType);

            // The form saves an appointment given without its calendar data too.
            var bare = new ScheduleAppointment(new DateTime(2020, 3, 11, 8, 0, 0), new DateTime(2020, 3, 11, 9, 0, 0));
            // The form is shown modally and answered by the handler. A Yes result means the save
            // went through even though the appointment had no event data in its Tag.
            using (var f = new AppointmentForm(bare, false, false, true))
            using (Ui.Answer<AppointmentForm>(a => SaveAppointment(a, "Walk")))
                Assert.Equal(DialogResult.Yes, f.ShowDialog());
            Assert.Equal("Walk", bare.Text);
        }
    
        [Fact]
        public void EditChangesTheWholeSeriesOrOneOccurrence()
        {
            // Choosing "series" in the option dialog edits the master, so renaming one occurrence
            // renames the whole weekly call.
            using (Ui.Answer<RecurrenceOptionDialog>(d => { Ui.Find<RadioButton>(d, "series").Checked = true; d.AcceptButton.PerformClick(); }))
            using (Ui.Answer<AppointmentForm>(f => SaveAppointment(f, "Team sync")))
                DoubleClick(Occurrence("Team call", new DateTime(2020, 3, 4)));
            Assert.True(page.SerializationRequired);

            // The 11th is a Wednesday, so the renamed series has exactly one occurrence on that
            // day.
            var occurrence = Occurrence("Team sync", new DateTime(2020, 3, 11));
            var recurrenceButton = true;
            // Accepting the option dialog without choosing an option edits the single occurrence.
            // The master keeps its text, and the recurrence button, toolbar button 2, is disabled
            // for an occurrence.
            using (Ui.Answer<RecurrenceOptionDialog>(d => d.AcceptButton.PerformClick()))
            using (Ui.Answer<AppointmentForm>(f => { recurrenceButton = Ui.Find<ToolBar>(f).Buttons[2].Enabled; SaveAppointment(f, "Moved call"); }))
                DoubleClick(occurrence);
            Assert.False(recurrenceButton);
            Assert.Equal("Moved call", occurrence.Text);
            Assert.Equal("Team sync", App("Team sync").Text);

            ShowEvents(true);
            var priority = string.Empty;
            // Row 2 is the task. Its priority must appear in the form's combo, and its type,
            // priority and status must survive the save.
            using (Ui.Answer<AppointmentForm>(f => { priority = Ui.Find<ComboBox>(f, "m_PriorityComboBox").Text; SaveAppointment(f, "Monthly report"); }))
                DoubleClickRow(2);
            Assert.Equal("High", priority);
            var report = (EventDataInfo)App("Monthly report").Tag;
            Assert.Equal(EventType.Task, report.Type);
            Assert.Equal(Priority.High, report.Priority);
            Assert.Equal(Status.InProgress, report.Status);
        }
    
        [Fact]
        public void DeleteRemovesTheSelectedAppointmentsByButtonAndByKey()
        {
            ShowEvents(true);
            // Deleting the first row leaves the other two. They keep their original indexes 1 and
            // 2 and are not renumbered.
            Ui.SelectRow(grid, 0);
            page.DefaultPageToolBarItems.Single(i => i.Name == "btnDeleteApp").PerformClick();
            Assert.Equal(new[] { "Team call", "Report" }, schedule.Appointments.Select(a => a.Text));
            Assert.Equal(new[] { 1, 2 }, grid.GetDataRows().Select(r => ((Wpf.Other.Aggregated<ScheduleAppointment>)r.DataRow).Index));
            Assert.True(page.SerializationRequired);

            ShowEvents(false);
            schedule.SelectedAppointments.Add(App("Report"));
            // In the schedule, the Delete key removes the appointments that are selected there.
            Ui.Invoke(schedule, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Equal(1, page.Count);
            Assert.Equal("Team call", schedule.Appointments.Single().Text);

            // Saving and reading the pack back proves the deletions are written out, down to an
            // empty item list.
            form.SavePack();
            Assert.Single(PackFile.Read(eType.Calendar).Items);
            schedule.SelectedAppointments.Add(App("Team call"));
            Ui.Invoke(schedule, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Equal(0, page.Count);
            form.SavePack();
            Assert.Empty(PackFile.Read(eType.Calendar).Items);
        }

        [Fact]
        public void RecurrenceFormSetsEachKindAndRemoveRecurrenceTakesItOff()
        {
            var daily = AddRecurring("Daily", r =>
            {
                Check(r, "m_DailyRadioBtn");
                Ui.Find<TextBox>(r, "m_DailyIntervalTextBox").Text = "3";
                Check(r, "m_EndDateRadioBtn");
                Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(r, "_RecurrEndDateCalCombo").Value = new DateTime(2020, 3, 31);
            });
            // Every 3 days from Tuesday 10 March, ending by date on 31 March: 10, 13, 16, 19, 22,
            // 25, 28, 31.
            Assert.Equal(new[] { 10, 13, 16, 19, 22, 25, 28, 31 }, Starts(daily).Select(d => d.Day));
            Assert.Equal(RecurrenceEndMode.EndByDate, daily.RecurrenceEndMode);

            var weekly = AddRecurring("Weekly", r =>
            {
                Ui.Find<TextBox>(r, "m_WeeklyIntervalTextBox").Text = "2";
                // Every second week, on Monday and Friday, with Sunday unchecked. The first Friday
                // is 13 March. The week of 16 March is skipped, so the next date is Monday 23
                // March.
                Ui.Find<CheckBox>(r, "m_SundayChkBox").Checked = false;
                Ui.Find<CheckBox>(r, "m_MondayChkBox").Checked = Ui.Find<CheckBox>(r, "m_FridayChkBox").Checked = true;
            });
            Assert.Equal(new[] { new DateTime(2020, 3, 13, 10, 0, 0), new DateTime(2020, 3, 23, 10, 0, 0) }, Starts(weekly).Take(2));

            var boxes = new List<string>();
            var monthly = AddRecurring("Monthly", r =>
            {
                Check(r, "m_MonthlylyRadioBtn");
                Check(r, "m_MonthNthRadioBtn");
                Ui.Find<ComboBox>(r, "m_MonthlyOccurrenceComboBox").SelectedIndex = 4;
                Ui.Find<ComboBox>(r, "m_MonthlyDayWeekComboBox").SelectedIndex = 6;
                // An interval of 0 is refused with one message box. The form stays open, and then
                // the interval 2 is accepted by the OK that AddRecurring presses.
                Ui.Find<TextBox>(r, "m_MonthNthIntervalTextBox").Text = "0";
                using (Ui.CloseMessageBox(boxes))
                    Ui.Find<Button>(r, "btnOK").PerformClick();
                Ui.Find<TextBox>(r, "m_MonthNthIntervalTextBox").Text = "2";
            });
            Assert.Single(boxes);
            // The two dates are the last Fridays of March and of May 2020, two months apart.
            Assert.Equal(new[] { new DateTime(2020, 3, 27, 10, 0, 0), new DateTime(2020, 5, 29, 10, 0, 0) }, Starts(monthly).Take(2));

            var yearly = AddRecurring("Yearly", r =>
            {
                Check(r, "m_YearlyRadioBtn");
                Ui.Find<ComboBox>(r, "m_MonthOfYearComboBox").SelectedIndex = 5;
                Ui.Find<TextBox>(r, "m_YearlyDayOfMonthTextBox").Text = "1";
            });
            // The first of June in 2020 and again in 2021, one year apart.
            Assert.Equal(new[] { new DateTime(2020, 6, 1, 10, 0, 0), new DateTime(2021, 6, 1, 10, 0, 0) }, Starts(yearly).Take(2));

            // A pattern that cannot be built is reported and not taken.
            using (Ui.Answer<RecurrenceForm>(r =>
            {
                // An empty weekly interval cannot be parsed. The form reports it, and when it is
                // left, the appointment is saved without a pattern. The second message box brings
                // the total to 2.
                Ui.Find<TextBox>(r, "m_WeeklyIntervalTextBox").Text = string.Empty;
                using (Ui.CloseMessageBox(boxes))
                    Ui.Find<Button>(r, "btnOK").PerformClick();
            }))
            using (Ui.Answer<AppointmentForm>(f => { ClickToolBar(f, "m_AppointmentToolbar", "toolBarButton3"); SaveAppointment(f, "Unbuilt"); }))
                Ui.MenuItem(page, "menuNewApp").PerformClick();
            Assert.Null(App("Unbuilt").RecurrencePattern);
            Assert.Equal(2, boxes.Count);

            ShowEvents(true);
            // Remove Recurrence, used on the call's row, takes the pattern off the master, and its
            // grid cell becomes empty.
            using (Ui.Answer<RecurrenceForm>(r => Ui.Find<Button>(r, "m_RemoveRecurrBtn").PerformClick()))
            using (Ui.Answer<AppointmentForm>(f => { ClickToolBar(f, "m_AppointmentToolbar", "toolBarButton3"); SaveAppointment(f, null); }))
                DoubleClickRow(1);
            Assert.Null(App("Team call").RecurrencePattern);
            Assert.Equal(string.Empty, grid.GetDataRows()[1].Cells["Item.RecurrencePattern"].Text);
        }

        [Fact]
        public void CopyPutsTheSelectedAppointmentsOnTheClipboardAsText()
        {
            // Copy stays disabled until rows are selected in the events list.
            Assert.False(Ui.MenuItem(page, "menuCopy").Enabled);
            ShowEvents(true);
            Ui.SelectRow(grid, 1);
            Clipboard.Clear();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            // One tab-separated line per appointment, ending in CRLF. The empty field is the
            // call's description, and the recurrence text comes from the page's own formatter.
            Assert.Equal("Event\tPhone call\tTeam call\t" + new DateTime(2020, 3, 2, 9, 0, 0).DTToString() + "\t" + new DateTime(2020, 3, 2, 9, 30, 0).DTToString() + "\t\t"
                + CalendarPage.GetRecurrenceInfoText(App("Team call").RecurrencePattern) + "\tNormal\tNot started\r\n", Clipboard.GetText());

            // A row without a recurrence keeps an empty cell for it.
            Ui.SelectRow(grid, 0);
            Ui.MenuItem(page, "menuCopy").PerformClick();
            Assert.Equal("Event\tMeeting\tDentist\t" + new DateTime(2020, 3, 3, 10, 0, 0).DTToString() + "\t" + new DateTime(2020, 3, 3, 11, 0, 0).DTToString() + "\tCheck-up\t\tNormal\tNot started\r\n", Clipboard.GetText());
        }

        [Fact]
        public void PrintAndPrintPreviewInTheScheduleAndInTheEventsList()
        {
            foreach (var events in new[] { false, true })
            {
                ShowEvents(events);
                // In both views, printing gives exactly one page and the preview opens. The print
                // document is read from the page's private field.
                Assert.Single(Ui.Printed(page, (PrintDocument)typeof(CalendarPage).GetField("SchedulePrintJanus", Any).GetValue(page)));
                Assert.True(Ui.Previewed(page));
            }
        }

        [Fact]
        public void PrintGivesAnEventTallerThanAPageAPageOfItsOwn()
        {
            form.Dispose();
            var events = Events();
            // A 900-word description makes the task's row taller than one printed page, so the
            // list prints on two pages.
            events[2].Description = string.Join(" ", Enumerable.Range(0, 900).Select(i => "word" + i));
            Ui.NewPack(eType.Calendar, events, 1, 3);
            Open(3);
            ShowEvents(true);
            Assert.Equal(2, Ui.Printed(page).Length);
        }

        [Fact]
        public void ExportToExcelWritesTheCheckedAppointments()
        {
            var file = Ui.Export(page, "menuExportExcel", ".xlsx");
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.OpenWorkbook(new FileInfo(file)).Sheets[1];
                Func<string, object> cell = c => Ui.Cell(sheet, c);
                Assert.Equal(new object[] { "Type", "Subject", "Status" }, new[] { "A1", "C1", "I1" }.Select(cell));
                // Only checked rows are exported. The call, which is unchecked, is skipped, so the
                // sheet ends at row 3 after the header and two data rows.
                Assert.Equal(new object[] { "Event", "Meeting", "Dentist", "Check-up", "Normal" }, new[] { "A2", "B2", "C2", "F2", "H2" }.Select(cell));
                Assert.Equal(new object[] { "Task", "Report", "High", "In progress" }, new[] { "A3", "C3", "H3", "I3" }.Select(cell));
                Assert.StartsWith("Occurs every first Monday", (string)cell("G3"));
                Assert.Equal(3, BaseExcel.LastUsedRow(sheet));
            }
        }

        [Fact]
        public void SavePackWritesTheAppointmentsBackAndTheyLoadAsTheyWere()
        {
            ShowEvents(true);
            Ui.SelectRow(grid, 0);
            page.DefaultPageToolBarItems.Single(i => i.Name == "btnDeleteApp").PerformClick();
            Ui.SelectRow(grid, 0);
            // After the Dentist is deleted, the call, now row 0, is checked. On reload, both
            // remaining items show as checked with indexes 1 and 2.
            page.CheckSelectedItems(true);
            form.SavePack();
            var texts = schedule.Appointments.Select(a => CalendarPage.GetRecurrenceInfoText(a.RecurrencePattern)).ToList();
            using (var again = new MainForm())
            {
                var reloaded = Ui.Loaded<CalendarPage>(again, 2);
                var apps = Ui.Find<Schedule>(reloaded).Appointments;
                Assert.Equal(new[] { "Team call", "Report" }, apps.Select(a => a.Text));
                Assert.Equal(texts, apps.Select(a => CalendarPage.GetRecurrenceInfoText(a.RecurrencePattern)));
                Assert.Equal(new[] { 1, 2 }, reloaded.IndexChecked);
                Assert.Equal(Priority.High, ((EventDataInfo)apps[1].Tag).Priority);
            }

            // In forensic mode the rows left unchecked are saved unchecked.
            ContentManager.Configuration.Properties.Settings.Default.ForensicMode = true;
            // Forensic mode is a shared setting, so it is always turned off again, even when the
            // save throws.
            try
            {
                using (var forensic = new MainForm())
                {
                    forensic.Show();
                    // Unchecks every row before saving. After the reload, no item is checked.
                    Ui.Check(Ui.Find<Janus.Windows.GridEX.GridEX>(Ui.Loaded<CalendarPage>(forensic, 2)), null, false);
                    forensic.SavePack();
                }
            }
            finally
            {
                ContentManager.Configuration.Properties.Settings.Default.ForensicMode = false;
            }
            using (var again = new MainForm())
                Assert.Empty(Ui.Loaded<CalendarPage>(again, 2).IndexChecked);
        }

        [Fact]
        public void ConvertOutAndInKeepEachRecurrenceKind()
        {
            var start = new DateTime(2020, 3, 10, 10, 0, 0);
            var patterns = new[]
            {
                new RecurrencePattern { RecurrenceType = RecurrenceType.Daily, Interval = 3, RecurrenceEndMode = RecurrenceEndMode.EndByDate, PatternEndDate = new DateTime(2020, 4, 30) },
                new RecurrencePattern { RecurrenceType = RecurrenceType.Daily, DailyRecurrenceMode = DailyRecurrenceMode.Weekday },
                new RecurrencePattern { RecurrenceType = RecurrenceType.Daily, DailyRecurrenceMode = DailyRecurrenceMode.DaysOfWeek, DayOfWeek = ScheduleDayOfWeek.Monday | ScheduleDayOfWeek.Wednesday },
                new RecurrencePattern { RecurrenceType = RecurrenceType.Weekly, Interval = 2, DayOfWeek = ScheduleDayOfWeek.Tuesday | ScheduleDayOfWeek.Friday },
                new RecurrencePattern { RecurrenceType = RecurrenceType.Monthly, Interval = 3, DayOfMonth = 10 },
                new RecurrencePattern { RecurrenceType = RecurrenceType.MonthNth, Interval = 2, OccurrenceInMonth = OccurrenceInMonth.Last, DayOfWeek = ScheduleDayOfWeek.Friday },
                new RecurrencePattern { RecurrenceType = RecurrenceType.MonthNth, OccurrenceInMonth = OccurrenceInMonth.First, DayOfWeek = AllDaysOfWeek.All },
                new RecurrencePattern { RecurrenceType = RecurrenceType.Yearly, Interval = 2, MonthOfYear = 3, DayOfMonth = 10 },
                new RecurrencePattern { RecurrenceType = RecurrenceType.YearNth, MonthOfYear = 3, OccurrenceInMonth = OccurrenceInMonth.Second, DayOfWeek = ScheduleDayOfWeek.Tuesday },
            };
            // One appointment for each pattern kind, all starting 10 March 2020 at 10:00 and
            // lasting an hour. Setting the pattern fills in its start date and times from the
            // appointment.
            var apps = patterns.Select(p => new ScheduleAppointment(start, start.AddHours(1), p.RecurrenceType.ToString()) { Tag = new EventDataInfo(), RecurrencePattern = p }).ToList();
            // Converting out and back in must keep each pattern's kind, its end mode and every
            // start over three years.
            var back = ConvertIn.Convert((System.Collections.IList)ConvertOut.Convert(apps));
            Assert.Equal(patterns.Length, back.Count);
            for (int i = 0; i < patterns.Length; i++)
            {
                Assert.Equal(patterns[i].RecurrenceType, back[i].RecurrencePattern.RecurrenceType);
                Assert.Equal(patterns[i].RecurrenceEndMode, back[i].RecurrencePattern.RecurrenceEndMode);
                Assert.Equal(Starts(patterns[i]), Starts(back[i].RecurrencePattern));
            }

            // A night series until the 12th ends on the 13th at 2:00, and is left as it was.
            var night = new ScheduleAppointment(new DateTime(2020, 3, 10, 22, 0, 0), new DateTime(2020, 3, 11, 2, 0, 0)) { Tag = new EventDataInfo(), RecurrencePattern = new RecurrencePattern { RecurrenceEndMode = RecurrenceEndMode.EndByDate, PatternEndDate = new DateTime(2020, 3, 12) } };
            // The last occurrence starts on the 12th at 22:00 and lasts 4 hours, so the exported
            // RepeatUntil is 2:00 on the 13th.
            Assert.Equal(new DateTime(2020, 3, 13, 2, 0, 0), ConvertOut.Convert(new[] { night }).Single().RepeatUntil);
            Assert.Equal(new[] { 10, 11, 12 }, Starts(night.RecurrencePattern).Select(d => d.Day));
            // The pattern's end time is 22 hours plus the 4-hour duration, 26 hours, which runs
            // past midnight.
            Assert.Equal(TimeSpan.FromHours(26), night.RecurrencePattern.EndTime);

            // A device leaves the weekday's place in the month to the start date.
            var device = new List<EventParseInfo>
            {
                new EventParseInfo { EventStart = new DateTime(2020, 3, 2, 9, 0, 0), RepeatType = RepeatType.OrderedWeekly },
                new EventParseInfo { EventStart = new DateTime(2020, 3, 30, 9, 0, 0), RepeatType = RepeatType.OrderedWeekly },
            };
            // 2 March 2020 is the first Monday of the month. 30 March is a Monday with no other
            // Monday after it in March, so it converts to Last.
            Assert.Equal(new[] { (int)OccurrenceInMonth.First, (int)OccurrenceInMonth.Last }, ConvertIn.Convert(device).Select(a => (int)a.RecurrencePattern.OccurrenceInMonth));
        }

        [Fact]
        public void RecurrenceFormRefusesNoWeekdayAndAnEndBeforeTheStart()
        {
            var boxes = new List<string>();
            var open = new List<bool>();
            using (Ui.Answer<RecurrenceForm>(r =>
            {
                // Presses OK with message boxes closed and records whether the form is still open
                // afterwards.
                Action ok = () => { using (Ui.CloseMessageBox(boxes)) Ui.Find<Button>(r, "btnOK").PerformClick(); open.Add(r.Visible); };
                Ui.Find<CheckBox>(r, "m_SundayChkBox").Checked = false;
                ok();
                Ui.Find<CheckBox>(r, "m_SundayChkBox").Checked = true;
                Check(r, "m_EndDateRadioBtn");
                // An end date of 1 March is before the appointment's start on 10 March, so it is
                // refused like the missing weekday.
                Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(r, "_RecurrEndDateCalCombo").Value = new DateTime(2020, 3, 1);
                ok();
                Ui.Find<Button>(r, "btnCancel").PerformClick();
            }))
            using (Ui.Answer<AppointmentForm>(f =>
            {
                SetTimes(f, new DateTime(2020, 3, 10, 10, 0, 0), new DateTime(2020, 3, 10, 10, 30, 0));
                ClickToolBar(f, "m_AppointmentToolbar", "toolBarButton3");
                SaveAppointment(f, "Plain");
            }))
                Ui.MenuItem(page, "menuNewApp").PerformClick();
            // Two refusals, with the form still open after each. Cancel then leaves the
            // appointment with no pattern.
            Assert.Equal(2, boxes.Count);
            Assert.Equal(new[] { true, true }, open);
            Assert.Null(App("Plain").RecurrencePattern);
        }
    }
}
