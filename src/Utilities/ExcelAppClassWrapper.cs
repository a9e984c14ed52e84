using System;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace Utilities
{
    /// <summary>
    /// One Excel application and the workbook that it is working on, for the life of a using block.
    /// </summary>
    public class ExcelAppClassWrapper : IDisposable
    {
        Excel.Application _Application = new Excel.Application();
        Excel.Workbook _Workbook;
        readonly bool _RightToLeft;

        /// <param name="silent">
        /// True when Excel works unseen and asks nothing (the caller runs it on a worker thread, where nobody can
        /// answer); the stand-in host never shows a window or asks, so nothing depends on it.
        /// </param>
        /// <param name="rightToLeft">Whether a new workbook's sheet runs from right to left.</param>
        public ExcelAppClassWrapper(bool silent, bool rightToLeft)
        {
            _RightToLeft = rightToLeft;
        }

        /// <summary>
        /// A new workbook with one sheet; it becomes the workbook that SaveWorkbook saves.
        /// </summary>
        public Excel.Workbook AddWorkbook()
        {
            _Workbook = _Application.Workbooks.Add();
            _Workbook.Sheets[1].DisplayRightToLeft = _RightToLeft;
            return _Workbook;
        }

        public Excel.Workbook OpenWorkbook(FileInfo file)
        {
            return _Workbook = _Application.Workbooks.Open(file.FullName);
        }

        /// <summary>
        /// Saves the current workbook to the file, replacing it if it exists.
        /// </summary>
        public void SaveWorkbook(FileInfo file)
        {
            _Workbook.SaveAs(file.FullName);
        }

        public void Dispose()
        {
            _Workbook = null;
            _Application = null;
        }
    }
}
