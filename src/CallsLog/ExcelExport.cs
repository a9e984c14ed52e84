/*
 * Writes call-log data into Excel worksheets. PageExportAll stacks one section per call-type list
 * down the sheet: a title row, a header row, one row per call, then a blank row.
 * WriteCallListContactIden appends unique name/number pairs below whatever the sheet already
 * holds. Cell writing, titles and formatting go through helpers inherited from BaseExcelExport and
 * the BaseExcel utility.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Parser.CallLog;
using Parser.Localize;
using Sheet = Microsoft.Office.Interop.Excel.Worksheet;
using Localization.Properties;
using Utilities;


namespace Pages.CallsLog
{
	public class ExcelExport : BaseExcelExport
	{
		/// <summary>
		/// Returns false only when the sheet or the array is null. Array position i is cast to
		/// CallType, so the lists must be ordered like that enum.
		/// </summary>
		public static bool PageExportAll(Sheet wSheet, IList<CallDataInfo>[] items)
		{
			if ((wSheet == null) || (items == null)) 
				return false;
			int iStartRow = 1;
			// write calls
			for(int i=0;i<items.Length;i++)
			{
				CallType type = (CallType)i;
				// Missed calls get no duration column. Example: three calls in the first list fill
				// rows 1 to 5 and the call returns 5, so iStartRow becomes 6 and then 7, leaving
				// row 6 blank.
				iStartRow += ExportCallsStorage(wSheet, iStartRow, type.ToLocalized(), items[i], (i != (int)CallType.MissedCall));
				// A null list returns 0, yet this still leaves one blank row for it.
				iStartRow++;
			}
			return true;
		}

		/// <summary>
		/// Column E is written only with durations, matching the 5 or 4 column span of the section
		/// title.
		/// </summary>
		private static void WriteTableHeaders(Sheet sheet, int row, bool hasDuration)
		{ 
			System.Drawing.Color backColor = System.Drawing.Color.LightGray;
			System.Drawing.Color fontColor = System.Drawing.Color.Black;

			FormatCell(sheet, BaseExcel.GetCellName("A", row), Resources.g_strIndex, 5, ExcelColumnState.NOT_SET, backColor, fontColor, true);
			FormatCell(sheet, BaseExcel.GetCellName("B", row), Resources.g_strName, 20, ExcelColumnState.NOT_SET, backColor, fontColor, true);
			FormatCell(sheet, BaseExcel.GetCellName("C", row), Resources.g_strNumber, 20, ExcelColumnState.NOT_SET, backColor, fontColor, true);
			FormatCell(sheet, BaseExcel.GetCellName("D", row), Resources.g_strDateTime, 20, ExcelColumnState.NOT_SET, backColor, fontColor, true);
			if (hasDuration)
				FormatCell(sheet, BaseExcel.GetCellName("E", row), Resources.g_strDuration, 20, ExcelColumnState.NOT_SET, backColor, fontColor, true);
		}

		/// <summary>
		/// Writes a title row, a header row and then one row per call, and returns the number of
		/// rows used. For example, 3 calls give 2 + 3 = 5 rows. A null list uses none.
		/// </summary>
		private static int ExportCallsStorage
					(Sheet worksheet,
                     int _iStartRow, 
                     string _SectionTitle, 
                     IList<CallDataInfo> _CallDataList,
                     bool hasDuration)
		{	
			if ((worksheet == null) ||	(_CallDataList == null)) 
				return 0;
			// write header
            WriteTitle(worksheet, _SectionTitle, _iStartRow, hasDuration?5:4);
			WriteTableHeaders(worksheet, _iStartRow + 1, hasDuration);
			// Call rows start two below the start row, after title and headers; column A shows
			// index - 1, so numbering runs from 1.
			int index = 2;
			foreach (CallDataInfo call in _CallDataList) {
				SetCellValue(worksheet, BaseExcel.GetCellName("A", _iStartRow + index), (index - 1).ToString(), false);
				SetCellValue(worksheet, BaseExcel.GetCellName("B", _iStartRow + index), call.Name, false);
				SetCellValue(worksheet, BaseExcel.GetCellName("C", _iStartRow + index), call.Number, true);
				SetCellValue(worksheet, BaseExcel.GetCellName("D", _iStartRow + index), DTFormat.DTSToString(call.DateTime), true);
				// A null duration leaves column E empty for that call.
				if (hasDuration && call.Duration != null)
					SetCellValue(worksheet, BaseExcel.GetCellName("E", _iStartRow + index), call.Duration.ToString(), true);
				index ++;
			}
			return index;
		}

		/// <summary>
		/// Always returns true, whatever was written.
		/// </summary>
		public static bool PageExportContactIden(Sheet worksheet, IList<CallDataInfo> items, string source)
		{
			WriteCallListContactIden(worksheet, items, source);
			return true;
		}

		public static void WriteCallListContactIden(Sheet worksheet, IList<CallDataInfo> items, string source)
		{
			// Returns at once on a null sheet or an empty list.
			if ((worksheet == null) || (items.Count == 0))
				return;

			System.Collections.Generic.Dictionary<string, List<string>> keys = new Dictionary<string, List<string>>(); 
			// Rows go after the sheet's last used row, so repeated calls stack their output.
			int index = BaseExcel.LastUsedRow(worksheet) + 1;
			for (int i = 0; i < items.Count; i++)
			{
				// Entries whose name and number are both empty are skipped.
				if ((!string.IsNullOrEmpty(items[i].Name) || !string.IsNullOrEmpty(items[i].Number)))
				{
					List<string> dups;
					// Duplicates are matched on the name/number pair, with a null name keyed as
					// empty. Example: (Ann, 1), (Ann, 1), (Ann, 2) writes two rows; the second is
					// skipped.
					if (keys.TryGetValue(items[i].Name ?? string.Empty, out dups))
					{
						if (0 <= dups.IndexOf(items[i].Number))
						{
							continue;
						}
						dups.Add(items[i].Number);
					}
					else
					{
						keys.Add(items[i].Name ?? string.Empty, new List<string>() { items[i].Number } );
					}
					// The row index advances only when a row is written, so skipped entries leave
					// no gaps.
					WriteEntryInfoContactIden(worksheet, items[i].Name, items[i].Number, source, index++);
				}
			}
			keys = null;
		}
	}
}
