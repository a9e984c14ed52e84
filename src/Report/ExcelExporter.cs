namespace Pages.Report
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;

	public class ExcelExporter : BaseExcelExport
	{
		public static int ExportReport(Microsoft.Office.Interop.Excel.Worksheet worksheet, int _iStartRow, Font font, string _SectionTitle, DataTable _DataTable)
		{
			if (worksheet == null || _DataTable.Columns.Count == 0)
			{
				return _iStartRow;
			}
			// The title spans the table's column count, and each later step advances the row, so
			// the returned value is the first free row below this section.
			WriteTitle(worksheet, _SectionTitle, _iStartRow, _DataTable.Columns.Count);
			_iStartRow++;

			// Column letters start at 65 ('A') and step one character per column, so a table with
			// more than 26 columns yields non-letter column names rather than "AA".
			for (int headerIndex = 0, headerColumn = 65; headerIndex < _DataTable.Columns.Count; headerIndex++, headerColumn++)
			{
				FormatCell(worksheet,
					BaseExcel.GetCellName(((char)headerColumn).ToString(), _iStartRow),
					_DataTable.Columns[headerIndex].Caption,
					-1, -1, Color.LightGray, Color.Black, true, false);
			}

			_iStartRow++;

			for (int rowIndex = 0; rowIndex < _DataTable.Rows.Count; rowIndex++)
			{
				object[] rows = _DataTable.Rows[rowIndex].ItemArray;
				if (rows != null)
				{
					for (int i = 0, cellColumn = 65; i < rows.Length; i++, cellColumn++)
					{
						// fontSize is measured for every cell but never read.
						Size fontSize = System.Windows.Forms.TextRenderer.MeasureText(rows[i].ToString(), font);

						SetCellValue(worksheet,
							BaseExcel.GetCellName(((char)cellColumn).ToString(), _iStartRow),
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
