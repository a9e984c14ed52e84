using System.Drawing;

namespace Pages
{
    using Microsoft.Office.Interop.Excel;
    using Utilities.Extensions;

    /// <summary>
    /// Заготовка для всех страниц, использующих Excel
    /// </summary>
    public class BaseExcelExport : BaseExcel
    {
        /// <summary>
        /// Инициализирует атрибуты ячейки: размеры (ширину и высоту), цвет фона, цвет шрифта, жирный\нормальный, курсив\не курсив
        /// </summary>
        /// <param name="_RangeObj">Ячейка</param>
        /// <param name="_iWidth">Ширина</param>
        /// <param name="_iHeight">Высота</param>
        /// <param name="_InteriorColor">Цвет фона</param>
        /// <param name="_FontColor">Цвет шрифта</param>
        /// <param name="_bBold">Жирный</param>
        /// <param name="_bItalic">Курсив</param>
        public static void SetRangeStyle(object _RangeObj, int _iWidth, int _iHeight, Color _InteriorColor, Color _FontColor, bool _bBold, bool _bItalic)
        {
            // A negative width or height leaves that dimension as it is; callers pass NOT_SET to skip
            // it.
            if (_iWidth > -1)
                _RangeObj.SetPropertyInternational("ColumnWidth", _iWidth);

            if (_iHeight > -1)
                _RangeObj.SetPropertyInternational("RowHeight", _iHeight);

            SetRangeStyle(_RangeObj, _InteriorColor, _FontColor, _bBold, _bItalic);
        }

        /// <summary>
        /// Инициализирует атрибуты ячейки: цвет фона, цвет шрифта, жирный\нормальный, курсив\не курсив
        /// </summary>
        /// <param name="_RangeObj">Ячейка</param>
        /// <param name="_InteriorColor">Цвет фона</param>
        /// <param name="_FontColor">Цвет шрифта</param>
        /// <param name="_bBold">Жирный</param>
        /// <param name="_bItalic">Курсив</param>
        public static void SetRangeStyle(object _RangeObj, Color _InteriorColor, Color _FontColor, bool _bBold, bool _bItalic)
        {
            object obj = _RangeObj.GetPropertyInternational("Interior", null);
            // Excel takes colours as OLE values in BGR order, so the System.Drawing colour is
            // translated before it is assigned.
            obj.SetPropertyInternational("Color", System.Drawing.ColorTranslator.ToOle(_InteriorColor));

            obj = _RangeObj.GetPropertyInternational("Font", null);
            obj.SetPropertyInternational("Color", System.Drawing.ColorTranslator.ToOle(_FontColor));
            obj.SetPropertyInternational("Bold", _bBold);
            obj.SetPropertyInternational("Italic", _bItalic);
        }

        /// <summary>
        /// Форматирует ячейку
        /// </summary>
        /// <param name="_WorkSheet">Страница</param>
        /// <param name="strCellName">Имя ячейки</param>
        /// <param name="strContent">Контент</param>
        /// <param name="width">Ширина</param>
        /// <param name="height">Высота</param>
        /// <param name="_InteriorColor">Цвет фона</param>
        /// <param name="_FontColor">Цвет шрифта</param>
        /// <param name="bold">Жирный</param>
        /// <param name="italic">Наклонный</param>
        public static void SetRangeStyle(object _RangeObj, Color _InteriorColor, Color _FontColor, bool _bBold)
        {
            SetRangeStyle(_RangeObj, _InteriorColor, _FontColor, _bBold, false);
        }

        public static void FormatCell(Worksheet _WorkSheet, string strCellName, string strContent,
                                      int width, Utilities.ExcelColumnState height,
                                      Color _InteriorColor, Color _FontColor, bool bold)
        {
            FormatCell(_WorkSheet, strCellName, strContent, width, (int)height, _InteriorColor, _FontColor, bold, false);
        }

        public static void FormatCell(Worksheet _WorkSheet, string strCellName, string strContent,
                                      double width, int height,
                                      Color _InteriorColor)
        {
            FormatCell(_WorkSheet, strCellName, strContent, (int)width, height, _InteriorColor);
        }

        public static void FormatCell(Worksheet _WorkSheet, string strCellName, string strContent,
                                             int width, int height,
                                             Color _InteriorColor, Color _FontColor, bool bold, bool italic)
        {
            // The content is written without forcing text format, so Excel may still read numbers
            // or dates in it.
            object objRange = SetCellValue(_WorkSheet, strCellName, strContent, false);

            SetRangeStyle(objRange, width, height, _InteriorColor, _FontColor, bold, italic);
        }

        /// <summary>
        /// Форматирует ячейку за 1 шаг
        /// </summary>
        public static void FormatCell(Worksheet _WorkSheet, string strCellName, string strContent,
                                            int width, int height,
                                            Color _InteriorColor)
        {
            // Shorthand for a header cell: black bold, not italic text on the given background.
            FormatCell(
                            _WorkSheet, strCellName, strContent,
                            width, height,
                            _InteriorColor, Color.Black, true, false);
        }

        /// <summary>
        /// Форматирует шапку страницы
        /// </summary>
        /// <param name="worksheet">Страница</param>
        /// <param name="_Title">Название шапки</param>
        /// <param name="_iRow">Строка</param>
        /// <param name="_iNumOfCells">Количество ячеек</param>
        public static void WriteTitle(Worksheet worksheet, string _Title, int _iRow, int _iNumOfCells)
        {
            WriteTitle(worksheet, Color.LightBlue, Color.Black, _Title, _iRow, _iNumOfCells);
        }

        /// <summary>
        /// Форматирует шапку страницы
        /// </summary>
        /// <param name="worksheet">Страница</param>
        /// <param name="_InteriorColor">Цвет фона</param>
        /// <param name="_FontColor">Цвет шрифта</param>
        /// <param name="_Title">Название шапки</param>
        /// <param name="_iRow">Строка</param>
        /// <param name="_iNumOfCells">Количество ячеек</param>
        public static void WriteTitle(Worksheet worksheet, Color _InteriorColor, Color _FontColor, string _Title, int _iRow, int _iNumOfCells)
        {
            // A title needs at least one cell; zero or a negative count writes nothing.
            if (_iNumOfCells < 1)
                return;

            // The end column is named from the count: for 3 cells in row 1 the range is "A1" to
            // "C1", for 27 cells "A1" to "AA1".
            object objRange = GetRange(worksheet, GetCellName(@"A", _iRow), GetCellName(_iNumOfCells, _iRow));
            SetTextFormat(objRange);

            // Merge is called through reflection because the range is held as a plain object, not
            // as a typed Range.
            objRange.GetType().InvokeMember("Merge",
                           System.Reflection.BindingFlags.InvokeMethod,
                           null,
                           objRange,
                           null);

            // The width is left as it is (NOT_SET) and the row height is fixed at 15 for the title.
            SetRangeStyle(objRange, (int)Utilities.ExcelColumnState.NOT_SET, 15, _InteriorColor, _FontColor, true, false);

            // xlCenter is Excel's centre value for horizontal alignment.
            objRange.SetPropertyInternational("HorizontalAlignment", (int)ExcelFormatting.xlCenter); // Center value
            objRange.SetPropertyInternational("Value2", _Title);
        }

        /// <summary>
        /// Записывает данные в ячейку
        /// </summary>
        /// <param name="_Worksheet">Страница</param>
        /// <param name="_strCellName">Имя ячейки</param>
        /// <param name="_strValue">Контент</param>
        public static object SetCellValue(Worksheet _Worksheet, string _strCellName, string _strValue)
        {
            object objRange = GetRange(_Worksheet, _strCellName, _strCellName);
            SetTextFormat(objRange);

            // Value2 is read as text, so a number already in the cell is kept as its text.
            var strOldValue = System.Convert.ToString(objRange.GetPropertyInternational("Value2", null));
            if (!string.IsNullOrEmpty(strOldValue))
            {
                // A new value is appended on a new line under any existing text, and the row grows
                // by 12.75 points so the extra line stays visible.
                _strValue = "\n" + _strValue;

                object[] objValue = { (double)objRange.GetPropertyInternational("RowHeight", null) + 12.75 };
                objRange.SetPropertyInternational("RowHeight", objValue);
            }
            // Value2 is read again here, so on an empty cell the new value is the whole content.
            object[] objValue2 = { System.Convert.ToString(objRange.GetPropertyInternational("Value2", null)) + _strValue };
            objRange.SetPropertyInternational("Value2", objValue2);
            return objRange;
        }

        /// <summary>
        /// Записывает данные в ячейку
        /// </summary>
        public static object SetCellValue(Worksheet worksheet, string cellName, string value, bool forceText)
        {
            object objRange = GetRange(worksheet, cellName, cellName);
            if (forceText)
                SetTextFormat(objRange);

            objRange.SetPropertyInternational("Value2", value);
            return objRange;
        }

        /// <summary>
        /// Записывает данные контакта в рабочую страницу
        /// </summary>
        /// <param name="worksheet">Страница</param>
        /// <param name="_FullName">ФИО</param>
        /// <param name="_Data">Значение атрибута</param>
        /// <param name="source">Источник</param>
        /// <param name="_iRow">Строка</param>
        public static void WriteEntryInfoContactIden(Worksheet worksheet, string _FullName, string _Data, string source, int _iRow)
        {
            // Columns A, B and C get the full name, the attribute value and the source as text,
            // overwriting anything already in them.
            SetCellValue(worksheet, GetCellName(@"A", _iRow), _FullName, true);
            SetCellValue(worksheet, GetCellName(@"B", _iRow), _Data, true);
            SetCellValue(worksheet, GetCellName(@"C", _iRow), source, true);
        }
    }
}
