/*
 * Writes a calendar's appointments to an Excel worksheet as a table. PageExportAll fills the
 * header row through FormatTitleRow, then WriteCalendar writes one row per appointment beneath it,
 * and the sheet is autofitted last so column widths reflect the written content. Both steps share
 * a fixed column layout from A to I: type, sub type, subject, start, end, description, recurrence,
 * priority and status.
 */
namespace Pages.Calendar
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;

	using Janus.Windows.Schedule;
	using Janus.Windows.GridEX;

	using Microsoft.Office.Interop.Excel;

	using Logger;

	using Parser.Calendar;
	using L = Localization.Properties.Resources;

	public class ExcelExport : BaseExcelExport
	{
		#region Page Export

		/// <summary>
		/// Exports all the appointments to the worksheet.
		/// </summary>
		/// <param name="worksheet">The worksheet.</param>
		/// <param name="items">The items.</param>
		public static bool PageExportAll(Microsoft.Office.Interop.Excel.Worksheet worksheet, IList<ScheduleAppointment> items)
		{
			// The header goes into row 1, which WriteCalendar leaves untouched because its rows
			// start at 2.
			FormatTitleRow(worksheet);
			WriteCalendar(worksheet, items);
			// Fitting runs after the data is written; fitting any earlier would size the columns
			// to the header text alone.
			BaseExcel.AutoFit(worksheet);
			// The result is true unconditionally.
			return true;
		}

		#endregion

		#region FormatDataSheet

		public static void FormatTitleRow(Microsoft.Office.Interop.Excel.Worksheet sheet)
		{
			Color titleBackColor = Color.LightGray;
			Color titleForeColor = Color.Black;
			// Each header cell gets a localized caption and the light gray background. The column
			// letters here must match the ones WriteCalendar uses for the same field, or captions
			// and values drift apart.
			FormatCell(sheet, BaseExcel.GetCellName("A", 1), L.g_strType, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("B", 1), L.g_strSubType, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("C", 1), L.g_strSubject, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("D", 1), L.g_strStartTime, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("E", 1), L.g_strEndTime, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("F", 1), L.g_strDescription, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("G", 1), L.g_strRecurrencePattern, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("H", 1), L.g_strPriority, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
			FormatCell(sheet, BaseExcel.GetCellName("I", 1), L.g_strStatus, 20, (int)Utilities.ExcelColumnState.NOT_SET, titleBackColor);
		}

		public static void WriteCalendar(Microsoft.Office.Interop.Excel.Worksheet sheet, IList<ScheduleAppointment> items)
		{
			int row = 2;
			for (int i = 0; i < items.Count; i++)
			{
				// Appointments whose Tag is not an EventDataInfo are skipped and consume no row,
				// so rows stay contiguous: with three items where only the second lacks the info,
				// rows 2 and 3 are written.
				EventDataInfo data = items[i].Tag as EventDataInfo;
				if (data != null)
				{
					SetCellValue(sheet, BaseExcel.GetCellName("A", row), data.LocType);
					SetCellValue(sheet, BaseExcel.GetCellName("B", row), data.LocSubType);
					SetCellValue(sheet, BaseExcel.GetCellName("C", row), items[i].Text);
					SetCellValue(sheet, BaseExcel.GetCellName("D", row), items[i].StartTime.DTToString());
					SetCellValue(sheet, BaseExcel.GetCellName("E", row), items[i].EndTime.DTToString());
					SetCellValue(sheet, BaseExcel.GetCellName("F", row), items[i].Description);
					RecurrencePattern rec = items[i].RecurrencePattern;
					// Column G stays empty for appointments without a recurrence pattern.
					if (rec != null) SetCellValue(sheet, BaseExcel.GetCellName("G", row), CalendarPage.GetRecurrenceInfoText(rec));
					SetCellValue(sheet, BaseExcel.GetCellName("H", row), data.LocPriority);
					SetCellValue(sheet, BaseExcel.GetCellName("I", row), data.LocStatus);
					row++;
				}
			}
		}

		#endregion
	}
}
