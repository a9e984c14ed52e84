// Stand-in for the Excel host program's interop (Microsoft.Office.Interop.Excel): a range of cells on a
// worksheet, with the properties and methods the program reaches late-bound by name (Value2, NumberFormat,
// NumberFormatLocal, ColumnWidth, RowHeight, Interior.Color, Font.Color/Bold/Italic, HorizontalAlignment,
// Merge, AutoFit, SpecialCells, Row) and typed (Rows, Columns, Cells[row, column], Value2, get_Address).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle
    {
        xlA1,
        xlR1C1
    }

    public enum XlCellType
    {
        xlCellTypeLastCell
    }

    public class Range
    {
        /// <summary>What the range counts and fits: cells, whole rows or whole columns.</summary>
        internal enum Unit { Cells, Rows, Columns }

        readonly Worksheet _Sheet;
        readonly int _Row1, _Column1, _Row2, _Column2;
        readonly Unit _Unit;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2, Unit unit)
        {
            _Sheet = sheet;
            _Row1 = row1;
            _Column1 = column1;
            _Row2 = row2;
            _Column2 = column2;
            _Unit = unit;
        }

        /// <summary>The value of the top-left cell; setting it writes every cell that a merge does not cover.</summary>
        public object Value2
        {
            get { return First.Value; }
            set { Each(c => { if (!c.Covered) c.Value = value; }); }
        }

        public object NumberFormat
        {
            get { return First.NumberFormat; }
            set { Each(c => c.NumberFormat = value); }
        }

        /// <summary>The same format as NumberFormat: the stand-in has no local format syntax of its own.</summary>
        public object NumberFormatLocal
        {
            get { return NumberFormat; }
            set { NumberFormat = value; }
        }

        public int HorizontalAlignment
        {
            get { return First.HorizontalAlignment; }
            set { Each(c => c.HorizontalAlignment = value); }
        }

        /// <summary>Width of the first column, in characters.</summary>
        public double ColumnWidth
        {
            get { return _Sheet.ColumnWidths.TryGetValue(_Column1, out double w) ? w : Worksheet.StandardWidth; }
            set { for (int c = _Column1; c <= _Column2; c++) _Sheet.ColumnWidths[c] = value; }
        }

        /// <summary>Height of the first row, in points.</summary>
        public double RowHeight
        {
            get { return _Sheet.RowHeights.TryGetValue(_Row1, out double h) ? h : Worksheet.StandardHeight; }
            set { for (int r = _Row1; r <= _Row2; r++) _Sheet.RowHeights[r] = value; }
        }

        public object Interior
        {
            get { return new Interior(this); }
        }

        public object Font
        {
            get { return new Font(this); }
        }

        public int Row
        {
            get { return _Row1; }
        }

        public Range Cells
        {
            get { return new Range(_Sheet, _Row1, _Column1, _Row2, _Column2, Unit.Cells); }
        }

        public Range Rows
        {
            get { return new Range(_Sheet, _Row1, _Column1, _Row2, _Column2, Unit.Rows); }
        }

        public Range Columns
        {
            get { return new Range(_Sheet, _Row1, _Column1, _Row2, _Column2, Unit.Columns); }
        }

        public int Count
        {
            get
            {
                int rows = _Row2 - _Row1 + 1, columns = _Column2 - _Column1 + 1;
                return _Unit == Unit.Rows ? rows : _Unit == Unit.Columns ? columns : rows * columns;
            }
        }

        /// <summary>The cell at a 1-based row and column counted from this range's top-left cell.</summary>
        public Range this[int row, int column]
        {
            get { return new Range(_Sheet, _Row1 + row - 1, _Column1 + column - 1, _Row1 + row - 1, _Column1 + column - 1, Unit.Cells); }
        }

        /// <summary>The absolute address: "$B$3" or "$A$1:$C$1" (xlA1), "R3C2" or "R1C1:R1C3" (xlR1C1).</summary>
        public string get_Address(object rowAbsolute, object columnAbsolute, XlReferenceStyle referenceStyle, object external, object relativeTo)
        {
            Func<int, int, string> name = (r, c) => referenceStyle == XlReferenceStyle.xlA1
                ? "$" + Worksheet.ColumnName(c) + "$" + r
                : "R" + r + "C" + c;
            string address = name(_Row1, _Column1);
            return _Row1 == _Row2 && _Column1 == _Column2 ? address : address + ":" + name(_Row2, _Column2);
        }

        /// <summary>Makes one cell of the block: the top-left cell keeps its value, the others are emptied and covered.</summary>
        public void Merge()
        {
            Each(c => c.Covered = true);
            First.Covered = false;
            Each(c => { if (c.Covered) c.Value = null; });
        }

        /// <summary>Sets each column's width (Columns) or each row's height (Rows) to fit the text of its cells.</summary>
        public object AutoFit()
        {
            var fit = new Dictionary<int, double>();
            foreach (var pair in _Sheet.Data.Where(p => Contains(p.Key.Row, p.Key.Column) && p.Value.Value != null))
            {
                string[] lines = Convert.ToString(pair.Value.Value).Split('\n');
                int key = _Unit == Unit.Rows ? pair.Key.Row : pair.Key.Column;
                double size = _Unit == Unit.Rows ? lines.Length * Worksheet.StandardHeight : lines.Max(l => l.Length) + 1;
                fit[key] = fit.TryGetValue(key, out double other) ? Math.Max(size, other) : size;
            }
            foreach (var pair in fit)
                (_Unit == Unit.Rows ? _Sheet.RowHeights : _Sheet.ColumnWidths)[pair.Key] = pair.Value;
            return true;
        }

        /// <summary>xlCellTypeLastCell: the cell at the last used row and the last used column (A1 on an empty sheet).</summary>
        public Range SpecialCells(XlCellType type, object value = null)
        {
            Range used = _Sheet.UsedRange;
            return new Range(_Sheet, used._Row2, used._Column2, used._Row2, used._Column2, Unit.Cells);
        }

        /// <summary>The top-left cell; one with default values when nothing was written there yet.</summary>
        internal CellData First
        {
            get { return _Sheet.Data.TryGetValue((_Row1, _Column1), out CellData cell) ? cell : new CellData(); }
        }

        bool Contains(int row, int column)
        {
            return _Row1 <= row && row <= _Row2 && _Column1 <= column && column <= _Column2;
        }

        /// <summary>Applies a change to every cell of the range, creating the cells that are not there yet.</summary>
        internal void Each(Action<CellData> change)
        {
            for (int r = _Row1; r <= _Row2; r++)
                for (int c = _Column1; c <= _Column2; c++)
                {
                    CellData cell;
                    if (!_Sheet.Data.TryGetValue((r, c), out cell))
                        _Sheet.Data[(r, c)] = cell = new CellData();
                    change(cell);
                }
        }
    }

    /// <summary>A range's fill, reached late-bound as Range.Interior.</summary>
    internal class Interior
    {
        readonly Range _Range;

        internal Interior(Range range)
        {
            _Range = range;
        }

        /// <summary>An OLE colour (0x00BBGGRR).</summary>
        public int Color
        {
            get { return _Range.First.InteriorColor; }
            set { _Range.Each(c => c.InteriorColor = value); }
        }
    }

    /// <summary>A range's font, reached late-bound as Range.Font.</summary>
    internal class Font
    {
        readonly Range _Range;

        internal Font(Range range)
        {
            _Range = range;
        }

        /// <summary>An OLE colour (0x00BBGGRR).</summary>
        public int Color
        {
            get { return _Range.First.FontColor; }
            set { _Range.Each(c => c.FontColor = value); }
        }

        public bool Bold
        {
            get { return _Range.First.Bold; }
            set { _Range.Each(c => c.Bold = value); }
        }

        public bool Italic
        {
            get { return _Range.First.Italic; }
            set { _Range.Each(c => c.Italic = value); }
        }
    }
}
