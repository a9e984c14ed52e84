/*
 * Drives the SMS page through its user interface: every test starts from a freshly written pack of
 * three messages and a page opened on it, then works the grid, the find dialog, copy, print, Excel
 * export and pack saving. The constructor writes the pack and opens the page, and the base class
 * supplies the page, grid and form that each test uses. The tests depend on the order of the
 * messages: index 0 is the inbox message, 1 is the outbox message from SIM, and 2 is the draft
 * with an empty SMSC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Search;
using Pages.SMS;
using Parser.SMS;
using Utilities;
using Xunit;

namespace Tests
{
    public class SmsTests : PageTests<SMsPage>
    {
        /// <summary>
        /// Writes the messages with marks 1 and 3, which are one-based, as IndexChecked reports
        /// them later, so every test starts with two checked rows.
        /// </summary>
        public SmsTests()
        {
            Ui.NewPack(eType.SMessage, Messages(), 1, 3);
            Open(3);
        }

        /// <summary>
        /// Builds a new list on each call, so a test can change an entry, as the long-print test
        /// does, without touching the others. The first and third messages share a number and a
        /// contact name, which gives them a single row on the contact sheet. The lowercase draft
        /// text is what the case-sensitive find relies on.
        /// </summary>
        internal static List<SMsDataInfo> Messages()
        {
            return new List<SMsDataInfo>
            {
                new SMsDataInfo { FolderType = SMSFolder.Inbox, Number = "+15551234", Name = "Alice", Message = "Hello there, see you", DateTime = new DateTime(2020, 3, 2, 10, 15, 0), SMSC = "+15550000" },
                new SMsDataInfo { FolderType = SMSFolder.Outbox, SMsSource = SMSSource.SIM, Number = "+15559876", Name = "Bob", Message = "Running late", DateTime = new DateTime(2020, 3, 3, 18, 40, 0), SMSC = "+15550000" },
                new SMsDataInfo { FolderType = SMSFolder.Drafts, Number = "+15551234", Name = "Alice", Message = "hello again", DateTime = new DateTime(2020, 3, 5, 8, 0, 0), SMSC = "" },
            };
        }

        /// <summary>
        /// Returns the zero-based grid row after the click; when nothing matches, the row stays
        /// where it was.
        /// </summary>
        private int FindNext(SMSFindForm find)
        {
            Ui.Find<Button>(find, "buttonFindNext").PerformClick();
            return grid.Row;
        }

        [Fact]
        public void ListShowsTheSelectedMessageAndChecksTheSelectedRows()
        {
            Assert.Equal(2, page.CountChecked);
            // Selecting the outbox row fills the detail box with that message's number and text.
            Ui.SelectRow(grid, 1);
            var detail = Ui.Find<RichTextBox>(page).Text;
            Assert.Contains("+15559876", detail);
            Assert.Contains("Running late", detail);

            // A null row index applies the mark to every row at once.
            Ui.Check(grid, 1, true);
            Assert.Equal(3, page.CountChecked);
            Ui.Check(grid, null, false);
            Assert.Equal(0, page.CountChecked);

            // A right-click on one of the selected rows keeps them all for the grid's menu.
            Ui.SelectRow(grid, 0);
            // Adds index 2 so that rows 0 and 2 are both selected before the right-click.
            grid.SelectedItems.Add(2);
            var rows = Ui.Find<DataGridView>(grid);
            // The click point sits inside the current row's rectangle, so it falls on an already
            // selected row, and the grid keeps the whole selection for its menu.
            var row = rows.GetRowDisplayRectangle(rows.CurrentCell.RowIndex, false);
            // OnMouseDown is protected on Control, so it is reached through Ui.Invoke rather than
            // called directly.
            Ui.Invoke(rows, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, row.X + 100, row.Y + 5, 0));
            grid.ContextMenuStrip.Items["menuCheckSelectedRows"].PerformClick();
            // Starting from no marks, checking the selected rows marks exactly the two selected
            // messages.
            Assert.Equal(new[] { 1, 3 }, page.IndexChecked);
        }

        [Fact]
        public void FindAndFindNextWalkTheMatchesAndAnEmptySearchIsRefused()
        {
            var find = Ui.OpenFind<SMSFindForm>(page);
            var text = Ui.Find<TextBox>(find, "m_TextMessageTextBox");
            // Find Next stays disabled while every search field is empty.
            Assert.False(Ui.Find<Button>(find, "buttonFindNext").Enabled);

            // A case-insensitive search for "hello" first lands on row 0; the page's own Find Next
            // menu then skips the outbox message and reaches the draft.
            text.Text = "hello";
            Assert.Equal(0, FindNext(find));
            Ui.MenuItem(page, "menuFindNext").PerformClick();
            Assert.Equal(2, grid.Row);

            // With match case on, only the lowercase draft matches, so the search stays on row 2.
            Ui.Find<CheckBox>(find, "m_MatchCaseCheckBox").Checked = true;
            Assert.Equal(2, FindNext(find));
            // "hell" as a whole word matches no message, so the page shows exactly one message
            // box, which CloseMessageBox records and dismisses.
            text.Text = "hell";
            Ui.Find<CheckBox>(find, "m_MatchWholeWordCheckBox").Checked = true;
            var boxes = new List<string>();
            using (Ui.CloseMessageBox(boxes))
                FindNext(find);
            Assert.Single(boxes);

            // Clearing the text disables the button again; a phone-number fragment on its own
            // enables it and finds the outbox row.
            text.Text = string.Empty;
            Assert.False(Ui.Find<Button>(find, "buttonFindNext").Enabled);
            Ui.Find<TextBox>(find, "m_PhoneNumberTextBox").Text = "9876";
            Assert.Equal(1, FindNext(find));
        }

        [Fact]
        public void FindRefusesAReversedDateRange()
        {
            var find = Ui.OpenFind<SMSFindForm>(page);
            // Starting at row 0 makes it visible that the refused search does not move the row.
            grid.Row = 0;
            Ui.Find<CheckBox>(find, "m_TimeSelectCheckBox").Checked = true;
            var from = Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(find, "_FromDateCalCombo");
            var to = Ui.Find<Janus.Windows.CalendarCombo.CalendarCombo>(find, "_ToDateCalCombo");
            // A From date later than the To date is refused with one message box.
            from.Value = new DateTime(2020, 3, 4);
            to.Value = new DateTime(2020, 3, 1);
            var boxes = new List<string>();
            using (Ui.CloseMessageBox(boxes))
                Assert.Equal(0, FindNext(find));
            Assert.Single(boxes);

            // With To set to the draft's exact time, the draft at row 2 is found, so the upper
            // bound includes that instant; the outbox message falls before From.
            to.Value = new DateTime(2020, 3, 5, 8, 0, 0);
            Assert.Equal(2, FindNext(find));
        }

        [Fact]
        public void FindRules()
        {
            // IsMatch is private, so it is fetched by reflection and wrapped in a delegate that
            // tests single search fields without the dialog.
            var isMatch = typeof(SMsPage).GetMethod("IsMatch", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<SMsDataInfo, SMSSearchData, bool> match = (sms, search) => (bool)isMatch.Invoke(page, new object[] { sms, search });
            var sms = Messages()[0];
            // Text search ignores case unless match case is set; whole-word rejects "the" because
            // it occurs only inside "there".
            Assert.True(match(sms, new SMSSearchData { Text = "HELLO" }));
            Assert.False(match(sms, new SMSSearchData { Text = "HELLO", TextMatchCase = true }));
            Assert.False(match(sms, new SMSSearchData { Text = "the", TextMatchWhole = true }));
            // The first message matches the phone fragment "0000", while a message with no number
            // and the same SMSC does not.
            Assert.True(match(sms, new SMSSearchData { PhoneNumber = "0000" }));
            Assert.False(match(new SMsDataInfo { Message = "x", SMSC = "+15550000" }, new SMSSearchData { PhoneNumber = "0000" }));
            // A range whose two ends both equal the message time matches, so both bounds are
            // inclusive; moving From one second later rejects the message even though its text
            // matches, so every given criterion must hold.
            Assert.True(match(sms, new SMSSearchData { SearchDate = true, DateTimeFrom = sms.DateTime, DateTimeTo = sms.DateTime }));
            Assert.False(match(sms, new SMSSearchData { Text = "hello", SearchDate = true, DateTimeFrom = sms.DateTime.AddSeconds(1), DateTimeTo = DateTime.MaxValue }));
        }

        [Fact]
        public void CopyPutsTheSelectedMessagesOnTheClipboard()
        {
            Ui.SelectRow(grid, 1);
            Clipboard.Clear();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            // Each copied message becomes one tab-separated line ending in CRLF: folder, number,
            // name, text, date in DTSToString form, SMSC, then three more fields that read
            // Unknown, SIM and Text here.
            Assert.Equal("Outbox\t+15559876\tBob\tRunning late\t" + new DateTime(2020, 3, 3, 18, 40, 0).DTSToString() + "\t+15550000\tUnknown\tSIM\tText\r\n", Clipboard.GetText());

            grid.SelectAllRows();
            Assert.Equal(3, Ui.CopyByKey(grid).Length);
        }

        [Fact]
        public void PrintAndPrintPreviewTakeTheCheckedMessages()
        {
            // The two checked short messages print on a single page, and the preview opens.
            Assert.Single(Ui.Printed(page));
            Assert.True(Ui.Previewed(page));
        }

        [Fact]
        public void PrintGivesAMessageTallerThanAPageAPageOfItsOwn()
        {
            // The constructor's form is disposed before a pack is written whose checked draft is
            // 900 words long; printing then gives two pages, one of which holds only that long
            // message.
            form.Dispose();
            var messages = Messages();
            messages[2].Message = string.Join(" ", Enumerable.Range(0, 900).Select(i => "word" + i));
            Ui.NewPack(eType.SMessage, messages, 1, 3);
            Open(3);
            Assert.Equal(2, Ui.Printed(page).Length);
        }

        [Fact]
        public void ExportToExcelWritesTheCheckedMessagesAndTheContactSheet()
        {
            // Only the checked rows 1 and 3 are exported, below a header that runs from Folder in
            // A to Type in I, so the last used row is 3.
            var file = Ui.Export(page, "menuExportExcel", ".xlsx");
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.OpenWorkbook(new FileInfo(file)).Sheets[1];
                Assert.Equal("Folder", Ui.Cell(sheet, "A1"));
                Assert.Equal("Type", Ui.Cell(sheet, "I1"));
                Assert.Equal("Hello there, see you", Ui.Cell(sheet, "D2"));
                Assert.Equal("hello again", Ui.Cell(sheet, "D3"));
                Assert.Equal(3, BaseExcel.LastUsedRow(sheet));

                // With every row checked, the name-reference export gives one row per distinct
                // contact, tagged SMS, so the two messages that share a contact produce a single
                // row.
                var contacts = excel.AddWorkbook().Sheets[1];
                page.CheckSelectedItems(true);
                grid.SelectAllRows();
                page.CheckSelectedItems(true);
                Assert.True(page.InternalExportExcel(contacts, ExportType.ExportNameRef));
                Assert.Equal(new[] { "Alice", "+15551234", "SMS" }, new[] { "A2", "B2", "C2" }.Select(c => (string)Ui.Cell(contacts, c)));
                Assert.Equal(new[] { "Bob", "+15559876", "SMS" }, new[] { "A3", "B3", "C3" }.Select(c => (string)Ui.Cell(contacts, c)));
                Assert.Equal(3, BaseExcel.LastUsedRow(contacts));
            }
        }

        [Fact]
        public void SavePackWritesTheCheckedMarksBack()
        {
            // After row 0 is unchecked and the pack is saved, a new MainForm reads only mark 3
            // back, and the stored items keep their order and text.
            Ui.Check(grid, 0, false);
            form.SavePack();
            using (var again = new MainForm())
                Assert.Equal(new[] { 3 }, Ui.Loaded<SMsPage>(again, 3).IndexChecked);
            Assert.Equal("Running late", ((SMsDataInfo)PackFile.Read(eType.SMessage).Items[1]).Message);
        }
    }
}
