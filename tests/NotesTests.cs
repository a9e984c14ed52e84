/*
 * Drives the notes page inside a live main window. The constructor writes three notes to a new
 * pack with the notes at indexes 1 and 3 checked, then opens the page through the PageTests base,
 * which provides form, page and grid. The tests read the grid and toggle check marks. They also
 * copy through the menu and the copy key, export to a workbook and save the pack. Each result is
 * compared with the notes written at the start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContentManager.Configuration;
using ContentManager.Configuration.GlobalTypes;
using Pages;
using Pages.Notes;
using Parser.Calendar;
using Utilities;
using Xunit;

namespace Tests
{
    public class NotesTests : PageTests<NotesPage>
    {
        /// <summary>
        /// Every note time derives from this value, so expected strings are formatted from it
        /// rather than written out.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2021, 5, 1, 9, 30, 0);

        public NotesTests()
        {
            // The third note has no start, which leaves its time empty in copies and exports.
            Ui.NewPack(eType.Notes, new List<EventParseInfo>
            {
                new EventParseInfo { Subject = "Buy milk", Description = "two litres", EventStart = Start, EventEnd = Start.AddMinutes(30) },
                new EventParseInfo { Subject = "Call the bank", EventStart = Start.AddDays(1) },
                new EventParseInfo { Subject = "No time" },
            }, 1, 3);
            Open(3);
        }

        [Fact]
        public void ListShowsTheNotesAndChecksTheSelectedRows()
        {
            Assert.Equal("Notes (3)", page.FormatedTotalEntries);
            var view = Ui.Find<DataGridView>(grid);
            // Row 2 of the grid shows the second note written, with its subject in cell 2 and its
            // start in cell 3.
            Assert.Equal("Call the bank", view.Rows[2].Cells[2].FormattedValue);
            Assert.Equal(Start.AddDays(1).ToString(DateTimePattern.ShortDateShortTimePattern), view.Rows[2].Cells[3].FormattedValue);
            Assert.Equal(new[] { 1, 3 }, page.IndexChecked);

            // Checking one more row takes the count to three; a null row applies the mark to every
            // row.
            Ui.Check(grid, 1, true);
            Assert.Equal(3, page.CountChecked);
            Ui.Check(grid, null, false);
            Assert.Equal(0, page.CountChecked);
        }

        [Fact]
        public void CopyPutsTheSelectedNotesOnTheClipboard()
        {
            // Cleared first, so the empty result below shows that the copy itself put nothing
            // there.
            Clipboard.Clear();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            // With no row selected the menu item is disabled and the click copies nothing.
            Assert.False(Ui.MenuItem(page, "menuCopy").Enabled);
            Assert.Equal(string.Empty, Clipboard.GetText());

            Ui.SelectRow(grid, 0);
            Ui.MenuItem(page, "menuCopy").PerformClick();
            // A copied note is its subject and start, separated by a tab and ended by CRLF.
            Assert.Equal("Buy milk\t" + Start.ToString(DateTimePattern.ShortDateShortTimePattern) + "\r\n", Clipboard.GetText());

            grid.SelectAllRows();
            var lines = Ui.CopyByKey(grid);
            // A note without a start still keeps its tab before the line break.
            Assert.EndsWith("No time\t\r\n", Clipboard.GetText());
            Assert.Equal(3, lines.Length);
        }

        [Fact]
        public void ExportToExcelWritesTheCheckedNotes()
        {
            var file = Ui.Export(page, "menuExportExcel", ".xlsx");
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.OpenWorkbook(new FileInfo(file)).Sheets[1];
                // The sheet holds a header row followed by only the checked notes, the first and
                // the third.
                Assert.Equal(new object[] { "Note", "Start time", "Buy milk", Start.ToString(DateTimePattern.ShortDateShortTimePattern), "No time" },
                             new[] { "A1", "B1", "A2", "B2", "A3" }.Select(c => Ui.Cell(sheet, c)));
                // Three used rows: the header plus two notes, since the unchecked second note is
                // left out.
                Assert.Equal(3, BaseExcel.LastUsedRow(sheet));
            }
        }

        [Fact]
        public void ExportNeedsACheckedNote()
        {
            // With every mark cleared, both the menu item and the export call itself refuse.
            Ui.Check(grid, null, false);
            Assert.False(Ui.MenuItem(page, "menuExportExcel").Enabled);
            using (var excel = new ExcelAppClassWrapper(true, false))
                Assert.False(page.InternalExportExcel(excel.AddWorkbook().Sheets[1], ExportType.ExportAll));
        }

        [Fact]
        public void FindPrintAndImportAreHidden()
        {
            Assert.All(new[] { "menuFind", "menuPrint", "menuPrintPreview", "menuImport" }, name => Assert.False(Ui.MenuItem(page, name).Available));
        }

        [Fact]
        public void SavePackWritesTheNotesAndTheirCheckedMarksBack()
        {
            // Unchecking row 0 leaves only index 3 checked, and a newly opened window must load
            // that state from the saved pack.
            Ui.Check(grid, 0, false);
            form.SavePack();
            using (var again = new MainForm())
                Assert.Equal(new[] { 3 }, Ui.Loaded<NotesPage>(again, 3).IndexChecked);
            // The first stored note keeps all four properties written in the constructor.
            var note = (EventParseInfo)PackFile.Read(eType.Notes).Items[0];
            Assert.Equal(new object[] { "Buy milk", "two litres", Start, Start.AddMinutes(30) }, new object[] { note.Subject, note.Description, note.EventStart, note.EventEnd });
        }
    }
}
