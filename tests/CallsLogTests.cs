/*
 * Drives the calls log page through its menus, grid, find form and dialogs, and checks what
 * reaches the grid, clipboard, printer, files and saved pack. Each test starts from a fresh pack
 * of three calls opened on page 3, with the first and third calls checked. The base class supplies
 * the page, grid and form. Most steps go through the Ui helpers, which click items and answer or
 * close any dialog that opens. One test calls the private IsMatch directly by reflection to check
 * the search rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Janus.Windows.CalendarCombo;
using Pages;
using Pages.CallsLog;
using Parser.CallLog;
using Utilities;
using Xunit;

namespace Tests
{
    public class CallsLogTests : PageTests<CallsLogPage>
    {
        /// <summary>
        /// Kept as fields because the expected clipboard, CSV and search-bound values are built
        /// from these same instants through DTSToString and AddSeconds.
        /// </summary>
        private static readonly DateTime Dialed = new DateTime(2020, 3, 2, 10, 15, 0), Missed = new DateTime(2020, 3, 5, 8, 0, 0);

        public CallsLogTests()
        {
            // The 1 and 3 are one-based indexes of the checked calls: CountChecked starts at 2,
            // and after row 0 is unchecked the saved IndexChecked is {3}.
            Ui.NewPack(eType.CallLog, Calls(), 1, 3);
            Open(3);
        }

        /// <summary>
        /// The second name holds a comma, and the missed call has no Name and a zero Duration, so
        /// the export tests cover quoting, empty fields and blank durations.
        /// </summary>
        internal static List<CallDataInfo> Calls()
        {
            return new List<CallDataInfo>
            {
                new CallDataInfo { Type = CallType.DialedCall, Name = "Alice", Number = "+15551234", DateTime = Dialed, Duration = TimeSpan.FromSeconds(75) },
                new CallDataInfo { Type = CallType.ReceivedCall, Name = "Bob, Jr.", Number = "+15559876", DateTime = new DateTime(2020, 3, 3, 18, 40, 0), Duration = TimeSpan.FromMinutes(10) },
                new CallDataInfo { Type = CallType.MissedCall, Number = "+15550001", DateTime = Missed, Duration = TimeSpan.Zero },
            };
        }

        /// <summary>
        /// Returns the grid's current row after the click, so a refused or failed search shows up
        /// as the row left where it was.
        /// </summary>
        private int Find(CallLogFindForm find)
        {
            Ui.Find<Button>(find, "buttonFind").PerformClick();
            return grid.Row;
        }

        [Fact]
        public void ListShowsTheCallTypeIconsAndChecksTheSelectedRows()
        {
            Assert.Equal(3, grid.ImageList.Images.Count);
            // Image indexes follow the call type order, so rows 0 to 2 get images 0, 1 and 2.
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(i => grid.GetRow(i).Cells["Item.Type"].ImageIndex));
            Assert.Equal("Missed call", grid.GetRow(2).Cells["Item.Type"].Text);
            Assert.Equal(2, page.CountChecked);

            Ui.Check(grid, 1, true);
            Assert.Equal(3, page.CountChecked);
            // A null row checks or unchecks every row at once.
            Ui.Check(grid, null, false);
            Assert.Equal(0, page.CountChecked);
            // With nothing checked, printing is disabled.
            Assert.False(Ui.MenuItem(page, "menuPrint").Enabled);
        }

        [Fact]
        public void FindAndFindNextWalkTheMatchesAndAnEmptyOrInvalidSearchIsRefused()
        {
            var find = Ui.OpenFind<CallLogFindForm>(page);
            // The find button stays disabled while every search field is empty.
            Assert.False(Ui.Find<Button>(find, "buttonFind").Enabled);

            var name = Ui.Find<TextBox>(find, "m_MatchNameTextBox");
            name.Text = "bob";
            // "bob" matches "Bob, Jr." despite the case, so the match is case-insensitive.
            Assert.Equal(1, Find(find));
            name.Text = "zed";
            var boxes = new List<string>();
            // No row matches "zed": exactly one message box appears and the current row stays at
            // 1.
            using (Ui.CloseMessageBox(boxes))
                Assert.Equal(1, Find(find));
            Assert.Single(boxes);

            name.Text = string.Empty;
            Ui.Find<TextBox>(find, "m_MatchPhoneNumberTextBox").Text = "555";
            // "555" matches every number, and the search starts after the current row: from row 1
            // it lands on 2, and find next then wraps to row 0.
            Assert.Equal(2, Find(find));
            Ui.MenuItem(page, "menuFindNext").PerformClick();
            Assert.Equal(0, grid.Row);

            Ui.Find<TextBox>(find, "m_MatchPhoneNumberTextBox").Text = string.Empty;
            Ui.Find<CheckBox>(find, "m_MissedCheckBox").Checked = true;
            Ui.Find<CheckBox>(find, "m_IncomingCheckBox").Checked = true;
            // With the missed and incoming boxes ticked, the walk from row 0 lands on the received
            // call at 1 and then on the missed call at 2.
            Assert.Equal(1, Find(find));
            Assert.Equal(2, Find(find));

            Ui.Find<CheckBox>(find, "m_TimeSelectCheckBox").Checked = true;
            var from = Ui.Find<CalendarCombo>(find, "_FromTimeCalendarCombo");
            var to = Ui.Find<CalendarCombo>(find, "_ToTimeCalendarCombo");
            // A From date later than To is refused with one message box, and the row stays at 2.
            from.Value = new DateTime(2020, 3, 4);
            to.Value = new DateTime(2020, 3, 3);
            boxes.Clear();
            using (Ui.CloseMessageBox(boxes))
                Assert.Equal(2, Find(find));
            Assert.Single(boxes);
            // Only the received call (3 March 18:40) lies between the two midnights, so the search
            // wraps from row 2 to row 1.
            from.Value = new DateTime(2020, 3, 3);
            to.Value = new DateTime(2020, 3, 4);
            Assert.Equal(1, Find(find));
        }

        [Fact]
        public void FindRules()
        {
            // IsMatch is private, so renaming it or changing its parameters breaks this lookup at
            // run time, not at compile time.
            var isMatch = typeof(CallsLogPage).GetMethod("IsMatch", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<CallDataInfo, CallLogSearchData, bool> match = (call, search) => (bool)isMatch.Invoke(page, new object[] { call, search });
            var calls = Calls();
            // By default the name matches a case-insensitive substring; match case rejects "ALI",
            // whole word rejects "Ali" inside "Alice", and a call with no name never matches.
            Assert.True(match(calls[0], new CallLogSearchData { Name = "ALI" }));
            Assert.False(match(calls[0], new CallLogSearchData { Name = "ALI", NameMatchCase = true }));
            Assert.False(match(calls[0], new CallLogSearchData { Name = "Ali", NameMatchWhole = true }));
            Assert.False(match(calls[2], new CallLogSearchData { Name = "a" }));
            Assert.True(match(calls[0], new CallLogSearchData { PhoneNumber = "1234" }));
            // Turning dialed calls off and only missed calls on excludes a dialed call even when
            // nothing else is searched.
            Assert.False(match(calls[0], new CallLogSearchData { DialedCallsMatch = false, MissedCallsMatch = true }));
            // Time bounds are inclusive: From = To = the call time matches, while starting one
            // second later excludes it.
            Assert.True(match(calls[0], new CallLogSearchData { SearchCallTime = true, CallTimeFrom = Dialed, CallTimeTo = Dialed }));
            Assert.False(match(calls[0], new CallLogSearchData { SearchCallTime = true, CallTimeFrom = Dialed.AddSeconds(1), CallTimeTo = DateTime.MaxValue }));
            // Duration bounds are inclusive too: exactly 10 minutes matches, while 75 seconds
            // falls outside 2 minutes to 1 hour.
            Assert.True(match(calls[1], new CallLogSearchData { SearchCallDuration = true, CallDurationFrom = TimeSpan.FromMinutes(10), CallDurationTo = TimeSpan.FromMinutes(10) }));
            Assert.False(match(calls[0], new CallLogSearchData { SearchCallDuration = true, CallDurationFrom = TimeSpan.FromMinutes(2), CallDurationTo = TimeSpan.FromHours(1) }));
        }

        [Fact]
        public void CopyPutsTheSelectedCallsOnTheClipboard()
        {
            Ui.SelectRow(grid, 2);
            Clipboard.Clear();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            // A zero duration adds no duration column at all, so the missed line ends after the
            // date. The dialed line below ends with "\t00:01:15".
            Assert.Equal("Missed call\t\t+15550001\t" + Missed.DTSToString() + "\r\n", Clipboard.GetText());

            grid.SelectAllRows();
            // Copies the selection by keyboard and returns the copied text split into lines, one
            // per selected row.
            var lines = Ui.CopyByKey(grid);
            Assert.Equal(3, lines.Length);
            Assert.Equal("Dialed call\tAlice\t+15551234\t" + Dialed.DTSToString() + "\t00:01:15", lines[0]);
        }

        [Fact]
        public void PrintAndPrintPreviewTakeTheCheckedCallsInATableForEachType()
        {
            // Accepts only forms whose type name contains "DialogForm" and leaves all others
            // alone; printing must yield exactly one printed item.
            using (Ui.Answer(f => { if (!f.GetType().Name.Contains("DialogForm")) return false; f.AcceptButton.PerformClick(); return true; }))
                Assert.Single(Ui.Printed(page));
            // TablesArray is private and holds one slot per call type in type order. The unchecked
            // received call leaves its slot null.
            var tables = (Array)typeof(CallsLogPage).GetField("TablesArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            Assert.Equal(new[] { true, false, true }, tables.Cast<object>().Select(t => t != null));
            Assert.True(Ui.Previewed(page));
        }

        [Fact]
        public void ExportToExcelWritesTheCheckedCallsAndTheContactSheet()
        {
            var file = Ui.Export(page, "menuExportExcel", ".xlsx");
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.OpenWorkbook(new FileInfo(file)).Sheets[1];
                // Each type gets a title row, a header row and data rows: the dialed table uses
                // rows 1 to 3 and the missed table rows 6 to 8. Empty name and duration cells read
                // as null.
                Assert.Equal(new object[] { "Dialed call", "Index", "Alice", "00:01:15" }, new[] { "A1", "A2", "B3", "E3" }.Select(c => Ui.Cell(sheet, c)));
                Assert.Equal(new object[] { "Missed call", "Date and time", null, "+15550001", null }, new[] { "A6", "D7", "B8", "C8", "E8" }.Select(c => Ui.Cell(sheet, c)));
                Assert.Equal(8, BaseExcel.LastUsedRow(sheet));

                var contacts = excel.AddWorkbook().Sheets[1];
                grid.SelectAllRows();
                // Once all rows are checked, the name-reference export writes the second call at
                // row 3 and the missed number at B4, with "Calls log" as the source column.
                page.CheckSelectedItems(true);
                Assert.True(page.InternalExportExcel(contacts, ExportType.ExportNameRef));
                Assert.Equal(new[] { "Bob, Jr.", "+15559876", "Calls log" }, new[] { "A3", "B3", "C3" }.Select(c => (string)Ui.Cell(contacts, c)));
                Assert.Equal("+15550001", Ui.Cell(contacts, "B4"));
                Assert.Equal(4, BaseExcel.LastUsedRow(contacts));
            }
        }

        [Fact]
        public void ExportToCsvWritesTheCheckedCallsInBothEncodings()
        {
            foreach (var encoding in new Encoding[] { Encoding.UTF8, Encoding.Unicode })
            {
                var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                // Filter index 1 selects UTF-8 and index 2 selects Unicode (UTF-16).
                page.CSvFileDialog.FilterIndex = encoding == Encoding.UTF8 ? 1 : 2;
                // The dialog is reused: it is given the name too, as it may open after the answer is typed.
                page.CSvFileDialog.FileName = file;
                using (Ui.ChooseFile(file))
                    Ui.MenuItem(page, "menuExportCSV").PerformClick();
                // The file must begin with the chosen encoding's preamble (byte order mark).
                Assert.Equal(encoding.GetPreamble(), File.ReadAllBytes(file).Take(encoding.GetPreamble().Length));
                // Only the checked calls are written, numbered from 1 by their position in the
                // output. Only the header is quoted, and an empty name or zero duration leaves an
                // empty field.
                Assert.Equal(new[]
                {
                    "\"#\",\"Type\",\"Name\",\"Number\",\"Date and time\",\"Duration\"",
                    "1,Dialed call,Alice,+15551234," + Dialed.DTSToString() + ",00:01:15",
                    "2,Missed call,,+15550001," + Missed.DTSToString() + ",",
                }, File.ReadAllLines(file, encoding));
            }
        }

        [Fact]
        public void CsvQuotesTheFieldsWithCommasOrQuotes()
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv"));
            // A field holding a comma or a quote is wrapped in quotes, with inner quotes doubled,
            // e.g. a"b becomes "a""b". The unset duration of the first call writes an empty last
            // field.
            CSvExport.ToCSV(new List<CallDataInfo>
            {
                new CallDataInfo { Type = CallType.ReceivedCall, Name = "Say \"hi\", Bob", Number = "+1,2", DateTime = Dialed },
                new CallDataInfo { Type = CallType.DialedCall, Name = "a\"b", Number = "+3", DateTime = Dialed, Duration = TimeSpan.FromSeconds(5) },
            }, file, Encoding.UTF8);
            var lines = File.ReadAllLines(file.FullName);
            Assert.Equal("1,Received call,\"Say \"\"hi\"\", Bob\",\"+1,2\"," + Dialed.DTSToString() + ",", lines[1]);
            Assert.Equal("2,Dialed call,\"a\"\"b\",+3," + Dialed.DTSToString() + ",00:00:05", lines[2]);
        }

        [Fact]
        public void SavePackWritesTheCallsAndTheirCheckedMarksBack()
        {
            // Unchecking row 0 leaves only the third call checked.
            Ui.Check(grid, 0, false);
            form.SavePack();
            // Reloading the saved pack into a new MainForm must restore the checked marks.
            using (var again = new MainForm())
                Assert.Equal(new[] { 3 }, Ui.Loaded<CallsLogPage>(again, 3).IndexChecked);
            // The saved items must keep the call order, every duration including zero, and a null
            // Name rather than an empty one.
            var saved = PackFile.Read(eType.CallLog).Items.Cast<CallDataInfo>().ToList();
            Assert.Equal(new[] { "DialedCall", "ReceivedCall", "MissedCall" }, saved.Select(c => c.Type.ToString()));
            Assert.Equal(new TimeSpan?[] { TimeSpan.FromSeconds(75), TimeSpan.FromMinutes(10), TimeSpan.Zero }, saved.Select(c => c.Duration));
            Assert.Null(saved[2].Name);
        }
    }
}
