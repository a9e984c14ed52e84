/*
 * Exports notes to an Excel sheet. Row 1 gets two bold header cells on light gray, each note fills
 * one row from row 2 with its subject in column A and its formatted start time in column B, and
 * then rows and columns are autofitted. PageExportAll returns true whenever it completes.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using Parser.Note;

namespace Pages.Notes
{
    public class ExcelExport : BaseExcelExport
    {
        public static bool PageExportAll(Worksheet worksheet, IList<NoteDataInfo> items)
        {
            FormatTitleRow(worksheet);
            WriteCalendar(worksheet, items);

            AutoFit(worksheet);

            return true;
        }

        public static void FormatTitleRow(Worksheet worksheet)
        {
            Color bcgColor = Color.LightGray;

            FormatCell(worksheet, GetCellName(@"A", 1), Localization.Properties.Resources.g_strNoteText, 20, (int)Utilities.ExcelColumnState.NOT_SET, bcgColor);
            FormatCell(worksheet, GetCellName(@"B", 1), Localization.Properties.Resources.g_strStartTime, 20, (int)Utilities.ExcelColumnState.NOT_SET, bcgColor);
        }

        public static void WriteCalendar(Worksheet worksheet, IList<NoteDataInfo> items)
        {
            // Row 1 holds the headers, so note i goes to row i + 2.
            int iRow = 2;
            for (var i = 0; i < items.Count; iRow++, i++)
            {
                // This SetCellValue overload appends to text already in the cell on a new line and
                // makes the row taller.
                SetCellValue(worksheet, GetCellName(@"A", iRow), items[i].Subject);
                SetCellValue(worksheet, GetCellName(@"B", iRow), DTFormat.DTToString(items[i].EventStart));
            }
        }
    }
}
