namespace Pages.SMS
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using Microsoft.Office.Interop.Excel;

    using Parser.SMS;


    /// <summary>
    /// A class for exporting to EXCEL format
    /// </summary>
    public class ExcelExport : BaseExcelExport
    {
        #region Constants, variables

        /// <summary>
        /// Grid fields captions
        /// </summary>
        /// <remarks>Must match SMSPreview grid columns!!!</remarks>
        public readonly static string[] FieldsCaption = {
                                                            Localization.Properties.Resources.g_strFolder,
                                                            Localization.Properties.Resources.g_strNumber,
                                                            Localization.Properties.Resources.g_strName,
                                                            Localization.Properties.Resources.g_strMessage,
                                                            Localization.Properties.Resources.g_strDateTime,
                                                            "SMSC",
                                                            Localization.Properties.Resources.g_strStatus,
                                                            Localization.Properties.Resources.g_strStorage,
                                                            Localization.Properties.Resources.g_strType
                                                        };
        #endregion

        /// <summary>
        /// Write all SMS into page
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool PageExportAll(Worksheet worksheet, IList<SMsDataInfo> items)
        {
            // The captions go in row 1 and the messages start at row 2, so the title row must be
            // written first.
            FormatTitleRow(worksheet);
            WriteSMS(worksheet, items);

            // AutoFit runs after all the values are written, so column widths account for the
            // message text and not only the captions.
            BaseExcel.AutoFit(worksheet);

            return true;
        }

        /// <summary>
        /// Formats the title row
        /// </summary>
        /// <param name="sheet"></param>
        public static void FormatTitleRow(Worksheet sheet)
        {
            /* Because of lot of info in the SMS, use 20.0 as default column width. */
            Color color = Color.LightGray;
            // Columns are addressed by a single letter, so at most 26 captions (A to Z) can be
            // written; the loop also stops when it runs out of captions.
            for (int chCell = System.Convert.ToInt32('A'), indx = 0;
                    chCell <= System.Convert.ToInt32('Z') && indx < ExcelExport.FieldsCaption.Length;
                    chCell++, indx++)
            {
                // The column letter plus "1" makes a cell name such as "A1". The column width of
                // 20.0 is the default set for every caption column.
                BaseExcelExport.FormatCell(sheet, ((char)chCell).ToString() + 1, ExcelExport.FieldsCaption[indx], 20.0, (int)Utilities.ExcelColumnState.NOT_SET, color);
            }
        }

        /// <summary>
        /// Writes the messages in row for each message
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="items"></param>
        public static void WriteSMS(Worksheet sheet, IList<SMsDataInfo> items)
        {
            // Row 1 holds the captions, so data starts at row 2; each item takes exactly one row.
            int row = 2;
            for (int i = 0; i < items.Count; i++)
            {
                /* Folder */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("A", row),    items[i].LocFolder);

                /* Number */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("B", row),    items[i].Number);

                /* Name */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("C", row),    items[i].Name);

                /* Message */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("D", row),    items[i].Message);

                /* Date Time */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("E", row),    DTFormat.DTSToString(items[i].DateTime));

                /* SMSC */
				BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("F", row),    items[i].SMSC);

                /* STATUS */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("G", row),    items[i].LocStatus);

                /* STORAGE */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("H", row),    items[i].LocSource);

                /* TYPE */
                BaseExcelExport.SetCellValue(sheet, BaseExcel.GetCellName("I", row),    items[i].LocType);

                row++;
            }
        }

        /// <summary>
        /// Write to contact identifications page only info based on the given parameters.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="items"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool PageExportContactIden(Worksheet worksheet, IList<SMsDataInfo> items, string source)
        {
            WriteSMSContactIden(worksheet, items, source);
            return true;
        }

        /// <summary>
        /// Write data into page.
        /// </summary>
        /// <param name="worksheet">Worksheet to write into</param>
        /// <param name="items">Items to write</param>
        /// <param name="source">Source identifier</param>
        public static void WriteSMSContactIden(Worksheet worksheet, IList<SMsDataInfo> items, string source)
        {
            // If there is nothing to write, the sheet is left untouched and no error is raised.
            if (worksheet == null || items == null || items.Count == 0) return;

            Dictionary<string, List<string>> dictNameID = new Dictionary<string, List<string>>();
            // New rows are appended below whatever is already on the sheet, so repeated calls with
            // other sources add to one list.
            int row = BaseExcel.LastUsedRow(worksheet) + 1;
            for (int i = 0; i < items.Count; i++)
            {
                // An entry with neither a name nor a number is skipped; an entry with just one of
                // them is still written.
                if (string.IsNullOrEmpty(items[i].Name) && string.IsNullOrEmpty(items[i].Number))
                    continue;

                // A null name is grouped under the empty string, so null names and empty names
                // count as the same sender.
                string nameKey = items[i].Name ?? string.Empty;
                List<string> tmpList;
                if (dictNameID.TryGetValue(nameKey, out tmpList))
                {
                    // A pair of name and number that has already been seen is written only once;
                    // the same number under a different name still gets its own row.
                    if (0 <= tmpList.IndexOf(items[i].Number)) continue;
                    tmpList.Add(items[i].Number);
                }
                else dictNameID.Add(nameKey, new List<string>() { items[i].Number });

                BaseExcelExport.WriteEntryInfoContactIden(worksheet, items[i].Name, items[i].Number, source, row++);
            }
            dictNameID = null;
        }
    }
}
