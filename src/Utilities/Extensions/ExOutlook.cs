using Outlook = Microsoft.Office.Interop.Outlook;

namespace Utilities.Extensions
{
    public static class ExOutlook
    {
        /// <summary>
        /// Major.minor version of the Outlook that the interop reaches, such as 16.0; 0 when none can be reached.
        /// </summary>
        public static readonly double Version = ReadVersion();

        static double ReadVersion()
        {
            return ExExcel.MajorMinor(() => new Outlook.Application().Version);
        }
    }
}
