using System.Globalization;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Utilities.Extensions
{
    public static class ExExcel
    {
        /// <summary>
        /// Major.minor version of the Excel that the interop reaches, such as 16.0; 0 when none can be reached.
        /// </summary>
        public static readonly double Version = ReadVersion();

        /// <summary>
        /// File dialog filter for workbook files.
        /// </summary>
        public static string ExcelFilter
        {
            get { return "Excel workbook (*.xlsx;*.xls)|*.xlsx;*.xls|All files (*.*)|*.*"; }
        }

        static double ReadVersion()
        {
            try
            {
                return double.Parse(string.Join(".", new Excel.Application().Version.Split('.').Take(2)), CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0;
            }
        }
    }
}
