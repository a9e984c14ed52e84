/*
 * Writes a DataTable to an Excel worksheet as one titled block (a title row, a gray header row of
 * column captions, then one row per data row) and returns the next free row so callers can stack
 * sections.
 */
namespace Pages.Report
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;

	public class ExcelExporter : BaseExcelExport
	{
		/// <summary>
		/// For example, start row 5 with three data rows puts the title at 5, headers at 6 and data
		/// at 7 to 9, and returns 10.
		/// </summary>
		public static int ExportReport(Microsoft.Office.Interop.Excel.Worksheet worksheet, int _iStartRow, Font font, string _SectionTitle, DataTable _DataTable)
		{
			// With no worksheet or no columns, nothing is written and the start row comes back
			// unchanged.
			if (worksheet == null || _DataTable.Columns.Count == 0)
			{
				return _iStartRow;
			}
			WriteTitle(worksheet, _SectionTitle, _iStartRow, _DataTable.Columns.Count);
			_iStartRow++;

			// Columns are numbered from 1 ("A"), so the 27th column is "AA".
			for (int headerIndex = 0, headerColumn = 1; headerIndex < _DataTable.Columns.Count; headerIndex++, headerColumn++)
			{
				FormatCell(worksheet,
					BaseExcel.GetCellName(headerColumn, _iStartRow),
					_DataTable.Columns[headerIndex].Caption,
					(int)Utilities.ExcelColumnState.NOT_SET, (int)Utilities.ExcelColumnState.NOT_SET, Color.LightGray, Color.Black, true, false);
			}

			_iStartRow++;

			for (int rowIndex = 0; rowIndex < _DataTable.Rows.Count; rowIndex++)
			{
				object[] rows = _DataTable.Rows[rowIndex].ItemArray;
				if (rows != null)
				{
					for (int i = 0, cellColumn = 1; i < rows.Length; i++, cellColumn++)
					{
						Size fontSize = System.Windows.Forms.TextRenderer.MeasureText(rows[i].ToString(), font);

						// Each value is written as its ToString text.
						SetCellValue(worksheet,
							BaseExcel.GetCellName(cellColumn, _iStartRow),
							rows[i].ToString(),
							true);
					}
					_iStartRow++;
				}
			}
			return _iStartRow;
		}
	}
}
