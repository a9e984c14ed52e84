// Stand-in for the Excel host program's interop (Microsoft.Office.Interop.Excel): the application, its
// workbooks and a workbook's sheets. Excel itself is not rebuilt; a workbook is one sheet of cells in memory.
//
// File format of SaveAs / Workbooks.Open: UTF-8 text, one line per sheet row from row 1 to the last used
// row, each line holding the cells of columns 1 to the last used column separated by a tab. A cell is
// written as its text (numbers in the invariant culture); in that text a backslash is written "\\", a tab
// "\t", a line feed "\n" and a carriage return "\r". An empty field is an empty cell. Reading undoes this
// and gives every non-empty cell back as a string. Formatting, merges and the sheet name are not saved.
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>The stand-in's own version.</summary>
        public string Version
        {
            get { return "16.0"; }
        }
    }

    public class Workbooks
    {
        internal Workbooks()
        {
        }

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook Add()
        {
            return new Workbook();
        }

        public Workbook Open(string filename)
        {
            var workbook = new Workbook();
            workbook.Sheets[1].Load(File.ReadAllLines(filename));
            return workbook;
        }
    }

    public class Workbook
    {
        internal Workbook()
        {
            Sheets = new Sheets(new Worksheet { Name = "Sheet1" });
        }

        public Sheets Sheets { get; private set; }

        /// <summary>Writes the first sheet's cells as described at the top of this file.</summary>
        public void SaveAs(string filename)
        {
            File.WriteAllLines(filename, Sheets[1].Save().ToArray());
        }
    }

    public class Sheets
    {
        readonly Worksheet[] _Sheets;

        internal Sheets(params Worksheet[] sheets)
        {
            _Sheets = sheets;
        }

        /// <summary>1-based, as in Excel.</summary>
        public Worksheet this[int index]
        {
            get { return _Sheets[index - 1]; }
        }
    }
}
