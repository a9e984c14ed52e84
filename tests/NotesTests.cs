using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ContentManager.Configuration;
using ContentManager.Configuration.GlobalTypes;
using Janus.Windows.GridEX;
using Pages;
using Pages.Notes;
using Parser.Calendar;
using Utilities;
using Xunit;

namespace Tests
{
    public class NotesTests : IDisposable
    {
        private static readonly DateTime Start = new DateTime(2021, 5, 1, 9, 30, 0);
        private readonly MainForm form;
        private readonly NotesPage page;
        private readonly GridEX grid;

        public NotesTests()
        {
            Ui.NewPack();
            PackFile.Write(eType.Notes, new List<EventParseInfo>
            {
                new EventParseInfo { Subject = "Buy milk", Description = "two litres", EventStart = Start, EventEnd = Start.AddMinutes(30) },
                new EventParseInfo { Subject = "Call the bank", EventStart = Start.AddDays(1) },
                new EventParseInfo { Subject = "No time" },
            }, new List<int> { 1, 3 }, TypeChecked.CheckGiven);
            form = new MainForm();
            form.Show();
            page = form.Pages.OfType<NotesPage>().Single();
            Ui.WaitFor(() => page.Count == 3);
            grid = Ui.Find<GridEX>(page);
            Ui.Find<ListBox>(form).SelectedItem = page;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static object Cell(Microsoft.Office.Interop.Excel.Worksheet sheet, string cell)
        {
            return BaseExcel.GetRange(sheet, cell, cell).Value2;
        }

        [Fact]
        public void ListShowsTheNotesAndChecksTheSelectedRows()
        {
            Assert.Equal("Notes (3)", page.FormatedTotalEntries);
            var view = Ui.Find<DataGridView>(grid);
            Assert.Equal("Call the bank", view.Rows[2].Cells[2].FormattedValue);
            Assert.Equal(Start.AddDays(1).ToString(DateTimePattern.ShortDateShortTimePattern), view.Rows[2].Cells[3].FormattedValue);
            Assert.Equal(new[] { 1, 3 }, page.IndexChecked);

            grid.Row = 1;
            Ui.Pump();
            grid.ContextMenuStrip.Items["menuCheckSelectedRows"].PerformClick();
            Assert.Equal(3, page.CountChecked);
            grid.SelectAllRows();
            grid.ContextMenuStrip.Items["menuUncheckSelectedRows"].PerformClick();
            Assert.Equal(0, page.CountChecked);
        }

        [Fact]
        public void CopyPutsTheSelectedNotesOnTheClipboard()
        {
            Clipboard.Clear();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            Assert.False(Ui.MenuItem(page, "menuCopy").Enabled);
            Assert.Equal(string.Empty, Clipboard.GetText());

            grid.Row = 0;
            Ui.Pump();
            Ui.MenuItem(page, "menuCopy").PerformClick();
            Assert.Equal("Buy milk\t" + Start.ToString(DateTimePattern.ShortDateShortTimePattern) + "\r\n", Clipboard.GetText());

            grid.SelectAllRows();
            Clipboard.Clear();
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
            Assert.EndsWith("No time\t\r\n", Clipboard.GetText());
            Assert.Equal(3, Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void ExportToExcelWritesTheCheckedNotes()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (Ui.ChooseFile(file))
                Ui.MenuItem(page, "menuExportExcel").PerformClick();
            using (var excel = new ExcelAppClassWrapper(true, false))
            {
                var sheet = excel.OpenWorkbook(new FileInfo(file)).Sheets[1];
                Assert.Equal(new object[] { "Note", "Start time", "Buy milk", Start.ToString(DateTimePattern.ShortDateShortTimePattern), "No time" },
                             new[] { "A1", "B1", "A2", "B2", "A3" }.Select(c => Cell(sheet, c)));
                Assert.Equal(3, BaseExcel.LastUsedRow(sheet));
            }
        }

        [Fact]
        public void ExportNeedsACheckedNote()
        {
            grid.SelectAllRows();
            grid.ContextMenuStrip.Items["menuUncheckSelectedRows"].PerformClick();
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
            grid.Row = 0;
            grid.ContextMenuStrip.Items["menuUncheckSelectedRows"].PerformClick();
            form.SavePack();
            using (var again = new MainForm())
            {
                var reloaded = again.Pages.OfType<NotesPage>().Single();
                Ui.WaitFor(() => reloaded.Count == 3);
                Assert.Equal(new[] { 3 }, reloaded.IndexChecked);
            }
            var note = (EventParseInfo)PackFile.Read(eType.Notes).Items[0];
            Assert.Equal(new object[] { "Buy milk", "two litres", Start, Start.AddMinutes(30) }, new object[] { note.Subject, note.Description, note.EventStart, note.EventEnd });
        }
    }
}
