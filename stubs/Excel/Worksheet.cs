// Stand-in for the Excel host program's interop (Microsoft.Office.Interop.Excel): a worksheet, holding its
// cells, column widths and row heights in memory. The program reaches most of it late-bound, by name
// (Type.InvokeMember), so the members keep Excel's names: "Range" (a two-argument property), "Cells",
// "Columns", "Rows", "UsedRange".
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal const double StandardWidth = 8.43, StandardHeight = 15;

        internal readonly Dictionary<(int Row, int Column), CellData> Data = new Dictionary<(int, int), CellData>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();

        public string Name { get; set; }

        public bool DisplayRightToLeft { get; set; }

        /// <summary>The cells from one address ("B3", "$B$3") to another, corners included.</summary>
        [IndexerName("Range")]
        public Range this[string cell1, string cell2]
        {
            get
            {
                var from = Parse(cell1);
                var to = Parse(cell2);
                return new Range(this, from.Row, from.Column, to.Row, to.Column, Range.Unit.Cells);
            }
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns, Range.Unit.Cells); }
        }

        public Range Columns
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns, Range.Unit.Columns); }
        }

        public Range Rows
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns, Range.Unit.Rows); }
        }

        /// <summary>The smallest block holding every cell written or formatted; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                if (Data.Count == 0)
                    return new Range(this, 1, 1, 1, 1, Range.Unit.Cells);
                return new Range(this, Data.Keys.Min(k => k.Row), Data.Keys.Min(k => k.Column),
                    Data.Keys.Max(k => k.Row), Data.Keys.Max(k => k.Column), Range.Unit.Cells);
            }
        }

        internal static (int Row, int Column) Parse(string cell)
        {
            Match m = Regex.Match(cell.Replace("$", string.Empty).ToUpperInvariant(), @"^([A-Z]+)(\d+)$");
            int column = 0;
            foreach (char c in m.Groups[1].Value)
                column = column * 26 + c - 'A' + 1;
            return (int.Parse(m.Groups[2].Value), column);
        }

        internal static string ColumnName(int column)
        {
            string name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        /// <summary>The start of the line before a sheet's rows in a saved file, the sheet's name following it.</summary>
        internal const string NameLine = "\\sheet ";

        internal IEnumerable<string> Save()
        {
            yield return NameLine + Escape(Name);
            int rows = Data.Count == 0 ? 0 : Data.Keys.Max(k => k.Row);
            int columns = Data.Count == 0 ? 0 : Data.Keys.Max(k => k.Column);
            for (int r = 1; r <= rows; r++)
                yield return string.Join("\t", Enumerable.Range(1, columns).Select(c =>
                    Data.TryGetValue((r, c), out CellData cell) ? Escape(System.Convert.ToString(cell.Value, CultureInfo.InvariantCulture)) : string.Empty));
        }

        internal void Load(int row, string line)
        {
            string[] fields = line.Split('\t');
            for (int c = 0; c < fields.Length; c++)
                if (fields[c].Length > 0)
                    Data[(row, c + 1)] = new CellData { Value = Unescape(fields[c]) };
        }

        static string Escape(string text)
        {
            return Regex.Replace(text, "[\\\\\t\n\r]", m => m.Value == "\t" ? "\\t" : m.Value == "\n" ? "\\n" : m.Value == "\r" ? "\\r" : "\\\\");
        }

        internal static string Unescape(string text)
        {
            return Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
        }
    }

    /// <summary>What the stand-in keeps for one cell.</summary>
    internal class CellData
    {
        public object Value;
        public object NumberFormat = "General";
        public int InteriorColor = 0xFFFFFF;
        public int FontColor;
        public bool Bold, Italic;
        public int HorizontalAlignment = 1; // general: text left, numbers right
        public bool Covered; // inside a merged block, not its top-left cell
    }
}
