using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Janus.Windows.GridEX;
using Janus.Windows.Schedule;
using Pages;
using Pages.Calendar;
using Parser.Calendar;
using Utilities;
using Xunit;

namespace Tests
{
    public class CalendarTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly MainForm form;
        private readonly CalendarPage page;
        private readonly Schedule schedule;
        private readonly GridEX grid;

        public CalendarTests()
        {
            Ui.NewPack();
            ContentManager.Configuration.Properties.Settings.Default.CalendarViewMode = 0;
            PackFile.Write(eType.Calendar, Events(), new List<int> { 1, 3 }, TypeChecked.CheckGiven);
            form = new MainForm();
            form.Show();
            page = form.Pages.OfType<CalendarPage>().Single();
            Ui.WaitFor(() => page.Count == 3);
            Ui.Find<ListBox>(form).SelectedItem = page;
            schedule = Ui.Find<Schedule>(page);
            grid = Ui.Find<GridEX>(page);
            schedule.Date = new DateTime(2020, 3, 2);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static List<EventParseInfo> Events()
        {
            return new List<EventParseInfo>
            {
                new EventParseInfo { Subject = "Dentist", Description = "Check-up", Location = "Clinic", SubType = EventSubType.Meeting, EventStart = new DateTime(2020, 3, 3, 10, 0, 0), EventEnd = new DateTime(2020, 3, 3, 11, 0, 0), AlarmTime = new DateTime(2020, 3, 3, 9, 45, 0) },
                new EventParseInfo { Subject = "Team call", SubType = EventSubType.PhoneCall, EventStart = new DateTime(2020, 3, 2, 9, 0, 0), EventEnd = new DateTime(2020, 3, 2, 9, 30, 0), RepeatType = RepeatType.Weekly, RepeatPosition = 10, RepeatEvery = 1 },
                // A monthly task on the first Monday, as a phone gives it: the position is left to the start date.
                new EventParseInfo { Subject = "Report", Type = EventType.Task, Priority = Priority.High, Status = Status.InProgress, EventStart = new DateTime(2020, 3, 2, 14, 0, 0), EventEnd = new DateTime(2020, 3, 2, 15, 0, 0), RepeatType = RepeatType.EveryWeekDay, RepeatUntil = new DateTime(2020, 12, 31, 15, 0, 0) },
            };
        }

        private ScheduleAppointment App(string subject)
        {
            return schedule.Appointments.Single(a => a.Text == subject);
        }

        private static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        private static void ClickToolBar(Control root, string toolbar, string button)
        {
            var bar = Ui.Find<ToolBar>(root, toolbar);
            Invoke(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons.Cast<ToolBarButton>().Single(b => b.Name == button)));
        }

        private void ShowEvents(bool events)
        {
            Ui.MenuItem(page, events ? "menuEventsView" : "menuScheduleView").PerformClick();
            Ui.Pump();
        }

        /// <summary>
        /// Answers the next form of type T once, with the controls of the form at hand.
        /// </summary>
        private static Timer Answer<T>(Action<T> answer) where T : Form
        {
            var done = false;
            return Ui.Answer(f =>
            {
                if (!(f is T) || done)
                    return done;
                done = true;
                answer((T)f);
                return true;
            });
        }

        private static void SaveAppointment(AppointmentForm f, string subject)
        {
            if (subject != null)
                Ui.Find<TextBox>(f, "m_SubjectTextBox").Text = subject;
            ClickToolBar(f, "m_AppointmentToolbar", "toolBarButton1");
        }

        [Fact]
        public void ScheduleShowsItsViewsAndMovesByViewSteps()
        {
            var steps = new Dictionary<string, Func<DateTime, DateTime>>
            {
                { "btnDay", d => d.AddDays(1) }, { "btnWorkDays", d => d.AddDays(7) }, { "btnWeek", d => d.AddDays(7) }, { "btnMonth", d => d.AddMonths(1) },
            };
            foreach (var step in steps)
            {
                ClickToolBar(page, "m_CalendarToolbar", step.Key);
                Assert.Equal(new[] { step.Key }, Ui.Find<ToolBar>(page).Buttons.Cast<ToolBarButton>().Where(b => b.Pushed).Select(b => b.Name));
                var date = schedule.Date;
                ClickToolBar(page, "m_CalendarToolbar", "btnNext");
                Assert.Equal(step.Value(date), schedule.Date);
                ClickToolBar(page, "m_CalendarToolbar", "btnPrev");
                Assert.Equal(date, schedule.Date);
            }
            Assert.Equal(ScheduleView.Month, schedule.View);
            Assert.Equal(5, schedule.Weeks);
            Assert.True(Ui.MenuItem(page, "menuPrint").Enabled);
        }

        [Fact]
        public void EventsListShowsEachAppointmentWithItsRecurrenceText()
        {
            ShowEvents(true);
            Assert.Equal("Events", typeof(CalendarPage).GetField("m_CurrentView", Any).GetValue(page).ToString());
            Assert.True(grid.Visible);
            Assert.False(schedule.Visible);
            var rows = grid.GetDataRows();
            Assert.Equal(new[] { "Dentist", "Team call", "Report" }, rows.Select(r => ((Wpf.Other.Aggregated<ScheduleAppointment>)r.DataRow).Item.Text));
            Assert.Equal(new[] { true, false, true }, rows.Select(r => ((Wpf.Other.Aggregated<ScheduleAppointment>)r.DataRow).IsChecked));
            var text = rows.Select(r => r.Cells["Item.RecurrencePattern"].Text).ToList();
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
            using (Answer<AppointmentForm>(f =>
            {
                Ui.Find<TextBox>(f, "m_SubjectTextBox").Text = "Lunch";
                Func<string, Janus.Windows.CalendarCombo.CalendarCombo> combo = name => Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(f, name);
                combo("_EventStartDateCombo").Value = new DateTime(2020, 3, 10);
                combo("_EventEndDateCombo").Value = new DateTime(2020, 3, 11);
                combo("_EventStartTimeCombo").Value = new DateTime(2020, 3, 10, 10, 0, 0);
                combo("_EventEndTimeCombo").Value = new DateTime(2020, 3, 10, 9, 0, 0);
                combo("_EventEndDateCombo").Value = new DateTime(2020, 3, 10);
                using (Ui.CloseMessageBox(boxes))
                    SaveAppointment(f, null);
                refusedOpen = f.Visible;
                combo("_EventEndTimeCombo").Value = new DateTime(2020, 3, 10, 11, 0, 0);
                SaveAppointment(f, null);
            }))
                Ui.MenuItem(page, "menuNewApp").PerformClick();
            Assert.True(refusedOpen);
            Assert.Single(boxes);
            Assert.Equal(4, page.Count);
            Assert.Equal(4, schedule.Appointments.Count);
            Assert.Equal(new DateTime(2020, 3, 10, 10, 0, 0), App("Lunch").StartTime);
            Assert.True(page.SerializationRequired);

            Invoke(schedule, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
            using (Answer<AppointmentForm>(f => SaveAppointment(f, "Gym")))
                Invoke(schedule, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(5, page.Count);
            Assert.Equal(5, ((Wpf.Other.Aggregated<ScheduleAppointment>)grid.GetDataRows()[4].DataRow).Index);
            Assert.Equal(EventSubType.GeneralEvent, ((EventDataInfo)App("Gym").Tag).SubType);
        }
    }
}
