// Stand-in for the Excel host program's interop (Microsoft.Office.Interop.Excel): the application, its
// workbooks and a workbook's sheets. Excel itself is not rebuilt; a workbook is its sheets of cells in memory.
//
// File format of SaveAs / Workbooks.Open: UTF-8 text, each sheet in turn: a line "\sheet " followed by the
// sheet's name, then one line per sheet row from row 1 to the last used row, each line holding the cells of
// columns 1 to the last used column separated by a tab. A cell (and the name) is written as its text (numbers
// in the invariant culture); in that text a backslash is written "\\", a tab "\t", a line feed "\n" and a
// carriage return "\r", so no row line starts as a name line does. An empty field is an empty cell. Reading
// undoes this and gives every non-empty cell back as a string. Formatting and merges are not saved.
using System.Collections.Generic;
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
            Worksheet sheet = null;
            int row = 0;
            foreach (string line in File.ReadAllLines(filename))
            {
                if (line.StartsWith(Worksheet.NameLine))
                {
                    sheet = sheet == null ? workbook.Sheets[1] : (Worksheet)workbook.Sheets.Add(After: sheet);
                    sheet.Name = Worksheet.Unescape(line.Substring(Worksheet.NameLine.Length));
                    row = 0;
                }
                else
                    sheet.Load(++row, line);
            }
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

        /// <summary>Writes every sheet as described at the top of this file.</summary>
        public void SaveAs(string filename)
        {
            File.WriteAllLines(filename, Sheets.All.SelectMany(sheet => sheet.Save()).ToArray());
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> All;

        internal Sheets(params Worksheet[] sheets)
        {
            All = sheets.ToList();
        }

        public int Count
        {
            get { return All.Count; }
        }

        /// <summary>1-based, as in Excel.</summary>
        public Worksheet this[int index]
        {
            get { return All[index - 1]; }
        }

        /// <summary>A new empty sheet after the given one, given back as an object as Excel does.</summary>
        public object Add(object After)
        {
            var sheet = new Worksheet { Name = "Sheet" + (All.Count + 1) };
            All.Insert(All.IndexOf((Worksheet)After) + 1, sheet);
            return sheet;
        }
    }
}
