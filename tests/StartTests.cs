/*
 * Checks how the main form starts up and handles packs: the page registry, reading a pack into a
 * page and writing its marks back, how a page reports a load that fails, shortcuts after switching
 * pages, and the workbook export that covers all pages. Each test builds a pack with Ui.NewPack
 * and PackFile.Write, then opens a MainForm, which creates its pages and loads each one from the
 * pack; Ui.WithPages swaps in page factories for a single test. Tests that add entries to
 * PackFile.ItemTypes remove them in a finally block, because that table is shared by every later
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContentManager.Configuration;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Base;
using Pages.CallsLog;
using Pages.Report;
using Pages.SMS;
using Utilities;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void EveryPageTypeIsRegisteredUnderItsOwnKey()
        {
            Ui.NewPack();
            // Every eType value needs exactly one registry entry, keyed by its own TypeId.
            Assert.Equal(Enum.GetValues(typeof(eType)).Length, GlobalInfo.Dict.Count);
            foreach (var pair in GlobalInfo.Dict)
            {
                Assert.Equal(pair.Key, pair.Value.TypeId);
                // The localized name obeys Excel's sheet-name limits, 1 to 31 characters with none
                // of []:*?/\, because the export names its sheets after the pages.
                Assert.InRange(pair.Value.LocalizedName.Length, 1, 31);
                Assert.True(pair.Value.LocalizedName.IndexOfAny("[]:*?/\\".ToCharArray()) < 0);
                // Each type lists at least one file extension, and each extension starts with a
                // dot.
                Assert.NotEmpty(pair.Value.FileExts);
                Assert.All(pair.Value.FileExts, ext => Assert.StartsWith(".", ext));
            }
        }

        [Fact]
        public void PackIsReadIntoThePageAndItsCheckedMarksAreWrittenBack()
        {
            var pack = Ui.NewPack();
            try
            {
                // Notes gets string items for this test only, and entry 2 is stored as checked.
                PackFile.ItemTypes[eType.Notes] = typeof(string);
                PackFile.Write(eType.Notes, new List<string> { "a", "b", "c" }, new List<int> { 2 }, TypeChecked.CheckGiven);
                // The SMessage factory throws, so the form has to start with the one remaining
                // page and log that the SMessage page was left out, which the log check below
                // reads back.
                Ui.WithPages(new Dictionary<eType, Func<BasePage>>
                {
                    { eType.Notes, () => new ItemsPage<string>(eType.Notes) },
                    { eType.SMessage, () => { throw new TypeLoadException("no such assembly"); } },
                }, () =>
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        var page = (ItemsPage<string>)form.Pages.Single();
                        // Items load asynchronously, so the test waits for all three before it
                        // checks the marks and that the only page is the current one.
                        Ui.WaitFor(() => page.Items.Count == 3);
                        Assert.Equal(new[] { 2 }, page.Checked);
                        Assert.Same(page, form.CurrentPage);

                        // Marks 1 and 3 replace the loaded mark 2; reading the pack after the form
                        // is disposed shows the items unchanged and the new marks saved.
                        page.Checked = new List<int> { 1, 3 };
                        form.SavePack();
                    }
                });
                var data = PackFile.Read(eType.Notes);
                Assert.Equal(new[] { "a", "b", "c" }, data.Items.Cast<string>());
                Assert.Equal(new[] { 1, 3 }, data.Checked);
                Assert.Contains("The SMessage page is left out", File.ReadAllText(Logger.EventLogger.LogFile));
            }
            finally
            {
                PackFile.ItemTypes.Remove(eType.Notes);
            }
        }

        /// <summary>
        /// A page of items that loads them on a pool thread, as the backup report page does.
        /// </summary>
        private class PoolItemsPage<T> : ItemsPage<T>
        {
            public PoolItemsPage(eType type) : base(type)
            {
                // With this flag false, the base page does not run its deserialization on the
                // dispatcher.
                _runDeserializeOnDispatcher = false;
            }
        }

        [Fact]
        public void APageThatCannotTakeThePacksItemsReportsTheErrorAndCountsItsEntries()
        {
            Ui.NewPack();
            try
            {
                // Both types are stored as strings here, and both are removed again in the finally
                // block.
                PackFile.ItemTypes[eType.Notes] = PackFile.ItemTypes[eType.CallLog] = typeof(string);
                PackFile.Write(eType.Notes, new List<string> { "a" }, new List<int>(), TypeChecked.CheckAll);
                PackFile.Write(eType.CallLog, new List<string> { "a" }, new List<int>(), TypeChecked.CheckAll);
                // Pages of numbers, given text: one loads on the UI thread, the other on a pool thread.
                Ui.WithPages(new Dictionary<eType, Func<BasePage>>
                {
                    { eType.Notes, () => new ItemsPage<int>(eType.Notes) },
                    { eType.CallLog, () => new PoolItemsPage<int>(eType.CallLog) },
                }, () =>
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        foreach (var page in form.Pages)
                        {
                            Exception error = null;
                            string counted = null;
                            var done = false;
                            // The handlers are attached before LoadPage, so neither event is
                            // missed. DeserializeDone passes on the load error, and
                            // EntriesNumChanged must still fire, carrying only the page name when
                            // nothing was loaded.
                            page.EntriesNumChanged += (sender, text) => counted = text;
                            page.DeserializeDone += (type, e) => { error = e; done = true; };
                            form.LoadPage(page);
                            Ui.WaitFor(() => done);
                            Assert.IsType<InvalidCastException>(error);
                            Assert.Equal(page.LocalizedName, counted);
                        }
                    }
                });
            }
            finally
            {
                PackFile.ItemTypes.Remove(eType.Notes);
                PackFile.ItemTypes.Remove(eType.CallLog);
            }
        }

        [Fact]
        public void AfterASwitchAShortcutReachesTheShownPageOnly()
        {
            // The SMS and calls pages each hold three entries; the page list switches to calls and
            // back to SMS before the shortcut is sent.
            Ui.NewPack(eType.SMessage, SmsTests.Messages());
            PackFile.Write(eType.CallLog, CallsLogTests.Calls(), new List<int>(), TypeChecked.CheckGiven);
            using (var form = new MainForm())
            {
                form.Show();
                var sms = Ui.Loaded<SMsPage>(form, 3);
                var calls = Ui.Loaded<CallsLogPage>(form, 3);
                Ui.Find<ListBox>(form).SelectedItem = calls;
                Ui.Find<ListBox>(form).SelectedItem = sms;
                var grid = Ui.Find<DataGridView>(sms);
                // ProcessCmdKey is protected, so it is invoked through Ui.Invoke, with a message
                // built for the grid's handle and the Ctrl+F key data.
                Ui.Invoke(grid, "ProcessCmdKey", Message.Create(grid.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), Keys.Control | Keys.F);
                // Only the SMS page's find form may be visible, which shows the shortcut did not
                // also reach the calls page that was shown earlier.
                Assert.True(Ui.FindForm(sms).Visible);
                Assert.False(Ui.FindForm(calls).Visible);
            }
        }

        [Fact]
        public void ExportToExcelWritesASheetForEachPageAndOneOfTheNamesOfAllPages()
        {
            // Gives this test a unique configuration path under the temp folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "PagesTestConfig-" + Guid.NewGuid().ToString("N")));
            ReportTests.NewReportPack();
            // Messages 1 and 3 and calls 1 and 2 are checked, so both pages have rows to export.
            PackFile.Write(eType.SMessage, SmsTests.Messages(), new List<int> { 1, 3 }, TypeChecked.CheckGiven);
            PackFile.Write(eType.CallLog, CallsLogTests.Calls(), new List<int> { 1, 2 }, TypeChecked.CheckGiven);
            var sheets = Export();
            // Page sheets come in page order, followed by the contact identification sheet, which
            // lists each contact once per page: the contact shared by two messages gives one SMS
            // row, and the calls page adds its own two rows.
            Assert.Equal(new[] { "SMS", "Calls log", "Backup report", "Contact identification" }, sheets.Select(sheet => sheet.Name));
            Assert.Equal("hello again", Ui.Cell(sheets[0], "D3"));
            Assert.Equal("Case details", Ui.Cell(sheets[2], "A1"));
            Assert.Equal(new[] { "Alice|+15551234|SMS", "Alice|+15551234|Calls log", "Bob, Jr.|+15559876|Calls log" },
                Enumerable.Range(2, 3).Select(row => string.Join("|", new[] { "A", "B", "C" }.Select(column => Ui.Cell(sheets[3], column + row)))));
            Assert.Equal(4, BaseExcel.LastUsedRow(sheets[3]));

            // With nothing checked, the SMS and calls sheets are left out entirely, and the
            // contact sheet keeps only its header, so A2 is empty.
            PackFile.Write(eType.SMessage, SmsTests.Messages(), new List<int>(), TypeChecked.CheckGiven);
            PackFile.Write(eType.CallLog, CallsLogTests.Calls(), new List<int>(), TypeChecked.CheckGiven);
            sheets = Export();
            Assert.Equal(new[] { "Backup report", "Contact identification" }, sheets.Select(sheet => sheet.Name));
            Assert.Null(Ui.Cell(sheets[1], "A2"));
        }

        /// <summary>
        /// Starts on the pack and clicks File > Export to Excel..., answering its dialog; gives the sheets written.
        /// </summary>
        private static List<Microsoft.Office.Interop.Excel.Worksheet> Export()
        {
            // A GUID file name under the temp path means each call writes to a new workbook.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var form = new MainForm())
            {
                form.Show();
                // Waits until both message pages hold three entries and the backup report page is
                // accessible, so every page has its data when the export runs.
                Ui.Loaded<SMsPage>(form, 3);
                Ui.Loaded<CallsLogPage>(form, 3);
                Ui.WaitFor(() => form.Pages.OfType<BackupReportPage>().Single().PageAccessible);
                // The first top-level menu is File; its export item is matched by text, including
                // the & mnemonic, and ChooseFile answers the save dialog with the file above.
                var menu = (ToolStripMenuItem)Ui.Find<MenuStrip>(form).Items[0];
                using (Ui.ChooseFile(file))
                    menu.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "&Export to Excel...").PerformClick();
            }
            // The workbook is opened after the form is disposed, and its sheets are indexed from
            // 1, as Excel interop requires.
            var sheets = new ExcelAppClassWrapper(true, false).OpenWorkbook(new FileInfo(file)).Sheets;
            return Enumerable.Range(1, sheets.Count).Select(i => sheets[i]).ToList();
        }
    }
}
