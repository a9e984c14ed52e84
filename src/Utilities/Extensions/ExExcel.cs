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
            return MajorMinor(() => new Excel.Application().Version);
        }

        /// <summary>
        /// Major.minor of the version that the host program gives; 0 when it cannot be reached.
        /// </summary>
        internal static double MajorMinor(System.Func<string> version)
        {
            try
            {
                return double.Parse(string.Join(".", version().Split('.').Take(2)), CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0;
            }
        }
    }
}
