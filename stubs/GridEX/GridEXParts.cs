// Stand-in for the Janus Windows Forms GridEX control (Janus.Windows.GridEX), written from the project's calls:
// the table, column, row, cell, selection and value-list types, the enums, the delegates and the event args.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Janus.Windows.GridEX
{
    public enum InheritableBoolean { Default, False, True }
    public enum ColumnType { Text, CheckBox, Image, ImageAndText }
    public enum EditType { TextBox, NoEdit, CheckBox, DropDownList }
    public enum FilterEditType { Auto, NoEdit, Combo, CheckList }
    public enum ColumnCompareTarget { Value, Text, Displayed }
    public enum FormatMode { UseIFormattable, DataDisplayFormat }
    public enum ButtonStyle { NoButton, Ellipsis }
    public enum CellToolTip { Display, Record }
    public enum FilterConditionOperator { Equal }
    public enum FilterMode { None, Automatic }
    public enum FilterRowUpdateMode { WhenValueChanges }
    public enum FocusStyle { Solid }
    public enum GridLineStyle { Dotted }
    public enum EnterKeyBehavior { None }
    public enum HideSelection { Highlight, HighlightInactive }
    public enum NewRowPosition { BottomRow }
    public enum SelectionMode { SingleSelection, MultipleSelection }
    public enum GridEXBuiltInText { FilterRow_FilterBy }

    public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);
    public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);
    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
    public delegate void GetNewRowEventHandler(object sender, GetNewRowEventArgs e);
    public delegate void EditingCellEventHandler(object sender, EditingCellEventArgs e);

    public class RowLoadEventArgs : EventArgs
    {
        internal RowLoadEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public class RowActionEventArgs : EventArgs
    {
        internal RowActionEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public class ColumnActionEventArgs : EventArgs
    {
        internal ColumnActionEventArgs(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }

    public class GetNewRowEventArgs : EventArgs
    {
        public object NewRow { get; set; }
    }

    public class EditingCellEventArgs : CancelEventArgs
    {
        internal EditingCellEventArgs(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }

    public class GridEXFormatStyle
    {
        public Color ForeColor { get; set; }
    }

    /// <summary>The grid's one table: its columns and the settings the callers give it.</summary>
    public class GridEXTable
    {
        internal readonly GridEX Grid;
        private InheritableBoolean _allowEdit;
        private int _rowHeight;
        private string _newRowInfoText;

        internal GridEXTable(GridEX grid)
        {
            Grid = grid;
            Columns = new GridEXColumnCollection(this);
        }

        public GridEXColumnCollection Columns { get; }
        public InheritableBoolean AllowEdit { get => _allowEdit; set { _allowEdit = value; Grid.RequestSync(); } }
        public int RowHeight { get => _rowHeight; set { _rowHeight = value; Grid.RequestSync(); } }
        public string NewRowInfoText { get => _newRowInfoText; set { _newRowInfoText = value; Grid.RequestSync(); } }
    }

    public class GridEXColumnCollection
    {
        private readonly GridEXTable _table;
        internal readonly List<GridEXColumn> Items = new List<GridEXColumn>();

        internal GridEXColumnCollection(GridEXTable table) { _table = table; }

        public int Count => Items.Count;
        public GridEXColumn this[int index] => Items[index];
        public GridEXColumn this[string key] => Items.FirstOrDefault(c => c.Key == key);

        public GridEXColumn Add(string key, ColumnType columnType)
        {
            return Add(key, columnType, columnType == ColumnType.CheckBox ? EditType.CheckBox : EditType.TextBox);
        }

        public GridEXColumn Add(string key, ColumnType columnType, EditType editType)
        {
            var column = new GridEXColumn(_table, key) { ColumnType = columnType, EditType = editType };
            Items.Add(column);
            _table.Grid.ColumnsChanged();
            return column;
        }

        public void Clear()
        {
            Items.Clear();
            _table.Grid.ColumnsChanged();
        }
    }

    /// <summary>A column keyed by a member path of the bound rows ("Item.Name"), resolved on each row's own value.</summary>
    public class GridEXColumn
    {
        private readonly GridEXTable _table;
        private string _caption, _dataMember, _formatString;
        private int _width = 100, _maxLines, _maxLength;
        private bool _visible = true, _allowSize = true, _selectable = true, _wordWrap, _hasValueList;
        private ColumnType _columnType;
        private EditType _editType;
        private FilterEditType _filterEditType;
        private ColumnCompareTarget _compareTarget;
        private FormatMode _formatMode;
        private ButtonStyle _buttonStyle;

        internal GridEXColumn(GridEXTable table, string key)
        {
            _table = table;
            Key = key;
            _caption = key;
            _dataMember = key;
        }

        /// <summary>
        /// Internal in this stub, so code outside this assembly cannot read a column's key, whereas
        /// in Janus GridEX a column's Key is public.
        /// </summary>
        internal string Key { get; }

        private void Set<T>(ref T field, T value)
        {
            field = value;
            _table.Grid.ColumnsChanged();
        }

        public string Caption { get => _caption; set => Set(ref _caption, value); }
        public string DataMember { get => _dataMember; set => Set(ref _dataMember, value); }
        public int Width { get => _width; set => Set(ref _width, value); }
        internal void SetWidthFromGrid(int width) { _width = width; }
        public bool Visible { get => _visible; set => Set(ref _visible, value); }
        public ColumnType ColumnType { get => _columnType; set => Set(ref _columnType, value); }
        public EditType EditType { get => _editType; set => Set(ref _editType, value); }
        public FilterEditType FilterEditType { get => _filterEditType; set => Set(ref _filterEditType, value); }
        public ColumnCompareTarget CompareTarget { get => _compareTarget; set => Set(ref _compareTarget, value); }
        public FormatMode FormatMode { get => _formatMode; set => Set(ref _formatMode, value); }
        public string FormatString { get => _formatString; set => Set(ref _formatString, value); }
        public int MaxLines { get => _maxLines; set => Set(ref _maxLines, value); }
        public bool WordWrap { get => _wordWrap; set => Set(ref _wordWrap, value); }
        public bool AllowSize { get => _allowSize; set => Set(ref _allowSize, value); }
        public bool Selectable { get => _selectable; set => Set(ref _selectable, value); }
        public int MaxLength { get => _maxLength; set => Set(ref _maxLength, value); }
        public bool HasValueList { get => _hasValueList; set => Set(ref _hasValueList, value); }
        public ButtonStyle ButtonStyle { get => _buttonStyle; set => Set(ref _buttonStyle, value); }
        public GridEXValueListItemCollection ValueList { get; } = new GridEXValueListItemCollection();
    }

    public class GridEXValueListItem
    {
        public GridEXValueListItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        internal object Value { get; }
        internal string Text { get; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return Text; }
    }

    public class GridEXValueListItemCollection
    {
        internal readonly List<GridEXValueListItem> Items = new List<GridEXValueListItem>();
        public void Add(GridEXValueListItem item) { Items.Add(item); }
    }

    /// <summary>A row in view: the bound object and its place after sort and filter.</summary>
    public class GridEXRow
    {
        private readonly GridEX _grid;
        private GridEXCellCollection _cells;

        internal GridEXRow(GridEX grid, object dataRow)
        {
            _grid = grid;
            DataRow = dataRow;
        }

        public object DataRow { get; }
        public int Position { get; internal set; }
        public int RowIndex => Position;

        /// <summary>The cells, filled by the grid's FormattingRow handlers the first time they are asked for.</summary>
        public GridEXCellCollection Cells
        {
            get
            {
                if (_cells == null)
                {
                    _cells = new GridEXCellCollection(this, _grid.RootTable);
                    _grid.OnFormattingRow(this);
                }
                return _cells;
            }
        }

        internal void ResetFormat() { _cells = null; }

        /// <summary>Removes the bound object from the grid's list.</summary>
        public void Delete() { _grid.DeleteRow(this); }

        public void BeginEdit() { (DataRow as IEditableObject)?.BeginEdit(); }

        public void EndEdit()
        {
            (DataRow as IEditableObject)?.EndEdit();
            _grid.RefreshRow(this);
        }

        public void CancelEdit()
        {
            (DataRow as IEditableObject)?.CancelEdit();
            _grid.RefreshRow(this);
        }

        internal GridEX Grid => _grid;
    }

    public class GridEXCellCollection
    {
        private readonly List<GridEXCell> _cells;

        internal GridEXCellCollection(GridEXRow row, GridEXTable table)
        {
            _cells = table == null ? new List<GridEXCell>() : table.Columns.Items.Select(c => new GridEXCell(row, c)).ToList();
        }

        public int Count => _cells.Count;
        public GridEXCell this[int index] => _cells[index];
        public GridEXCell this[string key] => _cells.First(c => c.Column.Key == key);
        internal GridEXCell this[GridEXColumn column] => _cells.FirstOrDefault(c => c.Column == column);
    }

    public class GridEXCell
    {
        private readonly GridEXRow _row;
        private string _text;

        internal GridEXCell(GridEXRow row, GridEXColumn column)
        {
            _row = row;
            Column = column;
        }

        internal GridEXColumn Column { get; }
        internal bool HasText => _text != null;

        /// <summary>The text shown; the formatted value of the bound member unless a FormattingRow handler sets it.</summary>
        public string Text { get => _text ?? _row.Grid.FormatValue(_row, Column); set => _text = value; }
        public int ImageIndex { get; set; } = -1;
        public GridEXFormatStyle FormatStyle { get; set; }
    }

    public class GridEXSelectedItem
    {
        private readonly GridEX _grid;

        internal GridEXSelectedItem(GridEX grid, int position)
        {
            _grid = grid;
            Position = position;
        }

        public int Position { get; }
        public GridEXRow GetRow() { return _grid.GetRow(Position); }
    }

    /// <summary>The selected rows, always read from the grid and kept in position order.</summary>
    public class GridEXSelectedItemCollection : IEnumerable
    {
        private readonly GridEX _grid;

        internal GridEXSelectedItemCollection(GridEX grid) { _grid = grid; }

        private List<GridEXSelectedItem> Items => _grid.SelectedPositions().Select(p => new GridEXSelectedItem(_grid, p)).ToList();

        public int Count => Items.Count;
        public GridEXSelectedItem this[int index] => Items[index];
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        /// <summary>Orders the items by position; they are always read in that order.</summary>
        public void Sort() { }

        public void Clear() { _grid.ClearSelection(); }
        public void Add(int position) { _grid.SelectPosition(position); }
    }
}
