/*
 * Static helpers over the Excel interop objects. They build A1-style cell names from column
 * numbers, fetch ranges, set text format, autofit a sheet and find its last used row. Property
 * reads and writes go through the GetPropertyInternational and SetPropertyInternational extensions
 * rather than typed members.
 */
using System;
using System.Text.RegularExpressions;

namespace Pages
{
    using Microsoft.Office.Interop.Excel;
    using Utilities.Extensions;

    public class BaseExcel
    {
        public static void SetTextFormat(object _RangeObj)
        {
            // "@" is Excel's text format, so values written later are kept as typed strings; it is
            // set through both the plain and the local property.
            _RangeObj.SetPropertyInternational("NumberFormat", "@");
            _RangeObj.SetPropertyInternational("NumberFormatLocal", "@");
        }

        public static Range GetRange(Worksheet _Worksheet, string _CellNameStart, string _CellNameEnd)
        {
            return (Range)_Worksheet.GetPropertyInternational("Range", _CellNameStart, _CellNameEnd);
        }

        public static string GetColumnName(int _iCol)
        {
            // For example, 28 gives iAlpha 1, so "B", and then 1; next iAlpha is 0, so "A", and
            // then 0, which yields "AB". 26 gives "Z". Zero or a negative number gives an empty
            // string.
            string strCol = string.Empty;
            while (_iCol > 0)
            {
                int iAlpha = (_iCol - 1) % ('Z' - 'A' + 1);
                strCol = Convert.ToChar('A' + iAlpha).ToString() + strCol;
                _iCol = (_iCol - iAlpha) / ('Z' - 'A' + 1);
            }
            return strCol;
        }

        public static string GetColumnName(string cellName, XlReferenceStyle xlRefStyle)
        {
            switch (xlRefStyle)
            {
                case XlReferenceStyle.xlA1:
                    // Takes the text between the first two dollar signs, so "$C$5" gives "C"; an
                    // address without them throws when the first match is indexed.
                    return new Regex(@"\$(.*?)\$").Matches(cellName)[0].Groups[1].ToString();
                case XlReferenceStyle.xlR1C1:
                    // This expects an absolute address such as "R3C2" and takes the number after
                    // the "C", the column.
                    MatchCollection mc = new Regex(@"R\d+C(\d+)").Matches(cellName);
                    cellName = mc[0].Groups[1].ToString();
                    return GetColumnName(Convert.ToInt32(cellName));
                // Any other reference style gives an empty string.
                default: return string.Empty;
            }
        }

        public static string GetCellName(int _iCol, int _iRow)
        {
            // For example, column 3 and row 2 give "C2".
            return GetCellName(GetColumnName(_iCol), _iRow);
        }

        public static string GetCellName(string _Column, int _iRow)
        {
            return string.Format(@"{0}{1}", _Column, _iRow);
        }

        public static string GetCellName(char _Column, int _iRow)
        {
            return string.Format(@"{0}{1}", _Column, _iRow);
        }

        public static void AutoFit(Worksheet _Worksheet)
        {
            _Worksheet.Columns.GetPropertyInternational("AutoFit", null);
            _Worksheet.Rows.GetPropertyInternational("AutoFit", null);
        }

        public static int LastUsedRow(Worksheet _WorkSheet)
        {
            var cells = _WorkSheet.GetPropertyInternational("Cells", null);
            // SpecialCells with xlCellTypeLastCell returns the bottom-right cell of the used area,
            // and its Row is the 1-based row number.
            cells = cells.GetPropertyInternational("SpecialCells", XlCellType.xlCellTypeLastCell, Type.Missing);
            return (int)cells.GetPropertyInternational("Row", null);
        }
    }
}
