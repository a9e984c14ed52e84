// Stand-in for the Janus Windows Forms GridEX control (Janus.Windows.GridEX), written from the project's calls.
// It hosts a DataGridView in virtual mode. The rows in view are the bound list's objects after the filter row's
// filters and the header-click sort; each column shows the member path it is keyed by, read by reflection on each
// row's own value. The check-box column writes its value back to the row object; drop-down columns edit through
// their value list; an optional new-row line at the bottom adds objects to the list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public partial class GridEX : Control, ISupportInitialize
    {
        private readonly DataGridView _grid = new Grid();
        private readonly EditControls.DropDownEditor _editor = new EditControls.DropDownEditor();
        private IList _list;
        private List<GridEXRow> _view = new List<GridEXRow>();
        private readonly Dictionary<GridEXColumn, string> _filters = new Dictionary<GridEXColumn, string>();
        private GridEXColumn _sortColumn;
        private bool _sortDescending;
        private List<object> _pendingSelection, _lastSelection = new List<object>();
        private bool _syncPending, _syncPosted, _selectionPosted;
        private int _busy, _suppress, _rowHeight;
        private InheritableBoolean _allowAddNew, _allowEdit;
        private FilterMode _filterMode;
        private ImageList _imageList;

        public GridEX()
        {
            _grid.Dock = DockStyle.Fill;
            _grid.VirtualMode = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.MultiSelect = false;
            _grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            _grid.RowHeadersWidth = 24;
            _grid.BackgroundColor = SystemColors.Window;
            _grid.CellValueNeeded += Grid_CellValueNeeded;
            _grid.CellValuePushed += Grid_CellValuePushed;
            _grid.CellPainting += Grid_CellPainting;
            _grid.CellFormatting += Grid_CellFormatting;
            _grid.CellBeginEdit += Grid_CellBeginEdit;
            _grid.CellMouseClick += Grid_CellMouseClick;
            _grid.CellDoubleClick += Grid_CellDoubleClick;
            _grid.CellToolTipTextNeeded += Grid_CellToolTipTextNeeded;
            _grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            _grid.ColumnWidthChanged += (s, e) => { if (_suppress == 0) ((GridEXColumn)e.Column.Tag).SetWidthFromGrid(e.Column.Width); };
            _grid.EditingControlShowing += Grid_EditingControlShowing;
            _grid.SelectionChanged += Grid_SelectionChanged;
            _grid.Scroll += (s, e) => _editor.Close();
            _grid.KeyDown += Grid_KeyDown;
            _grid.KeyUp += (s, e) => OnKeyUp(e);
            _grid.KeyPress += (s, e) => OnKeyPress(e);
            _grid.DragEnter += (s, e) => OnDragEnter(e);
            _grid.DragOver += (s, e) => OnDragOver(e);
            _grid.DragDrop += (s, e) => OnDragDrop(e);
            _grid.Controls.Add(_editor);
            Controls.Add(_grid);
            FilterRow = new GridEXRow(this, null) { Position = -1 };
            SelectedItems = new GridEXSelectedItemCollection(this);
        }

        #region Events

        public event RowLoadEventHandler FormattingRow;
        public event ColumnActionEventHandler CellValueChanged;
        public event ColumnActionEventHandler CellUpdated;
        public event ColumnActionEventHandler ColumnButtonClick;
        public event RowActionEventHandler RowDoubleClick;
        public event EventHandler SelectionChanged;
        public event GetNewRowEventHandler GetNewRow;
        public event EditingCellEventHandler EditingCell;

        #endregion

        #region Properties

        public GridEXTable RootTable { get; private set; }
        public GridEXTable[] Tables => new[] { RootTable };
        public GridEXRow FilterRow { get; }
        public GridEXSelectedItemCollection SelectedItems { get; }
        public Dictionary<GridEXBuiltInText, string> BuiltInTexts { get; } = new Dictionary<GridEXBuiltInText, string>();
        public GridEXFormatStyle NewRowFormatStyle { get; } = new GridEXFormatStyle();
        public int RowCount => _view.Count;

        public ImageList ImageList { get => _imageList; set { _imageList = value; _editor.Images = value; _grid.Invalidate(); } }
        public InheritableBoolean AllowEdit { get => _allowEdit; set { _allowEdit = value; RequestSync(); } }
        public InheritableBoolean AllowAddNew { get => _allowAddNew; set { _allowAddNew = value; RequestSync(); } }
        public FilterMode FilterMode { get => _filterMode; set { _filterMode = value; RequestSync(); } }
        public bool AutomaticSort { get; set; } = true;
        public bool AutoEdit
        {
            get => _grid.EditMode == DataGridViewEditMode.EditOnEnter;
            set => _grid.EditMode = value ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
        }
        public bool ColumnAutoResize
        {
            get => _grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill;
            set => _grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }
        public bool AllowColumnDrag { get => _grid.AllowUserToOrderColumns; set => _grid.AllowUserToOrderColumns = value; }
        public SelectionMode SelectionMode
        {
            get => _grid.MultiSelect ? SelectionMode.MultipleSelection : SelectionMode.SingleSelection;
            set => _grid.MultiSelect = value == SelectionMode.MultipleSelection;
        }

        // Settings that are only kept. Rows are not deleted by the grid: the pages handle the Delete key themselves.
        public InheritableBoolean AllowDelete { get; set; }
        public InheritableBoolean ColumnSetHeaders { get; set; }
        public InheritableBoolean RepeatHeaders { get; set; }
        /// <summary>
        /// The new-row line is always drawn after the last row, whatever this holds; in the Janus
        /// control this setting can also put that line at the top of the grid.
        /// </summary>
        public NewRowPosition NewRowPosition { get; set; }
        public CellToolTip CellToolTip { get; set; }
        public HideSelection HideSelection { get; set; }
        public FocusStyle FocusStyle { get; set; }
        public GridLineStyle GridLineStyle { get; set; }
        public EnterKeyBehavior EnterKeyBehavior { get; set; }
        /// <summary>
        /// Only kept. The filter row here always keeps the rows whose shown text equals the filter
        /// text, ignoring case, while the Janus control uses this setting to choose the comparison
        /// made.
        /// </summary>
        public FilterConditionOperator DefaultFilterRowComparison { get; set; }
        public FilterRowUpdateMode FilterRowUpdateMode { get; set; }
        /// <summary>
        /// No group-by box is drawn and rows are never grouped, whatever this holds. The Janus
        /// control shows a box above the rows where column headers can be dropped to group the rows
        /// by those columns.
        /// </summary>
        public bool GroupByBoxVisible { get; set; }
        public bool AcceptsEscape { get; set; }
        public bool AutoScroll { get; set; }
        public bool UseCompatibleTextRendering { get; set; }

        public override bool AllowDrop { get => base.AllowDrop; set { base.AllowDrop = value; _grid.AllowDrop = value; } }
        public override ContextMenuStrip ContextMenuStrip { get => base.ContextMenuStrip; set { base.ContextMenuStrip = value; _grid.ContextMenuStrip = value; } }

        /// <summary>The position of the current row, or -1.</summary>
        public int Row { get => CurrentRow?.Position ?? -1; set => MoveToRowIndex(value); }

        public GridEXRow CurrentRow
        {
            get
            {
                SyncIfPending();
                return _grid.CurrentCell == null ? null : RowAt(_grid.CurrentCell.RowIndex);
            }
        }

        public GridEXColumn CurrentColumn
        {
            get
            {
                SyncIfPending();
                return _grid.CurrentCell == null ? null : Col(_grid.CurrentCell.ColumnIndex);
            }
        }

        private int Offset => _filterMode == FilterMode.Automatic ? 1 : 0;
        private bool NewRowShown => _allowAddNew == InheritableBoolean.True && _list != null;

        #endregion

        #region Binding and rows

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Binds a list (or list source); the member name is not used.</summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            _editor.Close();
            if (_list is IBindingList old)
                old.ListChanged -= List_ListChanged;
            _list = dataSource is IListSource source ? source.GetList() : dataSource as IList;
            if (_list is IBindingList bindingList)
                bindingList.ListChanged += List_ListChanged;
            Rebuild();
        }

        /// <summary>Creates the root table with a column for each simple member of the bound items.</summary>
        public void RetrieveStructure()
        {
            RootTable = new GridEXTable(this);
            _sortColumn = null;
            _filters.Clear();
            if (_list != null)
            {
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(_list))
                {
                    if (p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType))
                        continue;
                    RootTable.Columns.Add(p.Name, p.PropertyType == typeof(bool) ? ColumnType.CheckBox : ColumnType.Text);
                }
            }
            ColumnsChanged();
        }

        public GridEXRow[] GetDataRows() { return _view.ToArray(); }
        public GridEXRow GetRow(int position) { return position >= 0 && position < _view.Count ? _view[position] : null; }
        public GridEXRow GetRow(object dataRow) { return _view.FirstOrDefault(r => Equals(r.DataRow, dataRow)); }

        /// <summary>Reads the bound list again.</summary>
        public void Refetch() { Rebuild(); }

        /// <summary>Reads the rows' values again and repaints.</summary>
        public override void Refresh()
        {
            InvalidateRows();
            base.Refresh();
        }

        private void InvalidateRows()
        {
            foreach (var row in _view)
                row.ResetFormat();
            _grid.Invalidate();
        }

        /// <summary>Commits the cell being edited to its row object.</summary>
        public void UpdateData()
        {
            if (_busy == 0 && _grid.IsCurrentCellInEditMode)
                _grid.EndEdit();
        }

        public void RemoveFilters()
        {
            _editor.Close();
            _filters.Clear();
            Rebuild();
        }

        public void SelectAllRows()
        {
            SyncIfPending();
            _grid.SelectAll();
        }

        public void MoveToRowIndex(int position)
        {
            SyncIfPending();
            DataGridViewColumn first = _grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
            if (position < 0 || position >= _view.Count || first == null || Offset + position >= _grid.RowCount)
                return;
            // Mono's grid cannot move its current cell while it shows no whole row (hidden or not laid out yet).
            if (_grid.DisplayedRowCount(false) > 0)
                _grid.CurrentCell = _grid[first.Index, Offset + position];
            _grid.Rows[Offset + position].Selected = true;
        }

        internal IEnumerable<int> SelectedPositions()
        {
            SyncIfPending();
            return SelectedRows().Select(r => r.Position).ToList();
        }

        private IEnumerable<GridEXRow> SelectedRows()
        {
            return _grid.SelectedRows.Cast<DataGridViewRow>().Select(r => RowAt(r.Index)).Where(r => r != null).OrderBy(r => r.Position);
        }

        /// <summary>Raises SelectionChanged when the selected objects are not the ones last reported.</summary>
        private void RaiseSelectionChanged()
        {
            var now = SelectedRows().Select(r => r.DataRow).ToList();
            if (now.SequenceEqual(_lastSelection))
                return;
            _lastSelection = now;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void ClearSelection()
        {
            SyncIfPending();
            _grid.ClearSelection();
        }

        internal void SelectPosition(int position)
        {
            SyncIfPending();
            if (!_grid.MultiSelect)
                MoveToRowIndex(position);
            else if (position >= 0 && position < _view.Count && Offset + position < _grid.RowCount)
                _grid.Rows[Offset + position].Selected = true;
        }

        internal void DeleteRow(GridEXRow row)
        {
            _list.Remove(row.DataRow);
            if (!(_list is IBindingList))
                Rebuild();
        }

        internal void RefreshRow(GridEXRow row)
        {
            row.ResetFormat();
            _grid.Invalidate();
        }

        internal void OnFormattingRow(GridEXRow row)
        {
            FormattingRow?.Invoke(this, new RowLoadEventArgs(row));
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                object item = _list[e.NewIndex];
                foreach (var row in _view.Where(r => r.DataRow == item))
                    RefreshRow(row);
            }
            else
                Rebuild();
        }

        /// <summary>Builds the rows in view from the list: filtered by the filter row, then sorted.</summary>
        private void Rebuild()
        {
            if (_pendingSelection == null)
                _pendingSelection = SelectedPositions().Select(p => _view[p].DataRow).ToList();
            IEnumerable<GridEXRow> rows = _list == null ? new GridEXRow[0] : _list.Cast<object>().Select(o => new GridEXRow(this, o)).ToList();
            foreach (var f in _filters)
                rows = rows.Where(r => string.Equals(FormatCell(r, f.Key), f.Value, StringComparison.CurrentCultureIgnoreCase));
            if (_sortColumn != null)
            {
                var col = _sortColumn;
                Func<GridEXRow, object> key = r => col.CompareTarget == ColumnCompareTarget.Value ? GetValue(r.DataRow, col.DataMember) : FormatCell(r, col);
                var comparer = Comparer<object>.Create(CompareValues);
                rows = _sortDescending ? rows.OrderByDescending(key, comparer) : rows.OrderBy(key, comparer);
            }
            _view = rows.ToList();
            for (int i = 0; i < _view.Count; i++)
                _view[i].Position = i;
            RequestSync();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable comparable)
                return comparable.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        #endregion

        #region Values

        private static System.Reflection.PropertyInfo Member(ref object obj, string path)
        {
            string[] parts = (path ?? string.Empty).Split('.');
            for (int i = 0; i < parts.Length - 1 && obj != null; i++)
                obj = obj.GetType().GetProperty(parts[i])?.GetValue(obj, null);
            return obj?.GetType().GetProperty(parts[parts.Length - 1]);
        }

        private static object GetValue(object obj, string path)
        {
            var p = Member(ref obj, path);
            return p == null ? null : p.GetValue(obj, null);
        }

        private static void SetValue(object obj, string path, object value)
        {
            var p = Member(ref obj, path);
            if (p == null)
                return;
            if (value is DBNull)
                value = null;
            if (value != null && !p.PropertyType.IsInstanceOfType(value))
                value = TypeDescriptor.GetConverter(p.PropertyType).ConvertFrom(null, CultureInfo.CurrentCulture, value);
            p.SetValue(obj, value, null);
        }

        /// <summary>The bound member's value as text: its value-list text, or formatted with FormatString.</summary>
        internal string FormatValue(GridEXRow row, GridEXColumn col)
        {
            object value = GetValue(row.DataRow, col.DataMember);
            if (col.HasValueList)
                return col.ValueList.Items.FirstOrDefault(i => Equals(i.Value, value))?.Text ?? string.Empty;
            if (!string.IsNullOrEmpty(col.FormatString) && value is IFormattable formattable)
                return formattable.ToString(col.FormatString, CultureInfo.CurrentCulture);
            return value?.ToString() ?? string.Empty;
        }

        private string FormatCell(GridEXRow row, GridEXColumn col)
        {
            return row.Cells[col]?.Text ?? FormatValue(row, col);
        }

        private int ImageIndex(GridEXRow row, GridEXColumn col)
        {
            var cell = row.Cells[col];
            if (cell != null && cell.ImageIndex >= 0)
                return cell.ImageIndex;
            object value = GetValue(row.DataRow, col.DataMember);
            return col.HasValueList ? col.ValueList.Items.FirstOrDefault(i => Equals(i.Value, value))?.ImageIndex ?? -1 : -1;
        }

        private bool Editable(GridEXColumn col)
        {
            return col.EditType != EditType.NoEdit && AllowEdit != InheritableBoolean.False
                && RootTable.AllowEdit != InheritableBoolean.False;
        }

        private void WriteCell(GridEXRow row, GridEXColumn col, object value)
        {
            _busy++;
            try
            {
                SetValue(row.DataRow, col.DataMember, value);
                RefreshRow(row);
                CellValueChanged?.Invoke(this, new ColumnActionEventArgs(col));
                CellUpdated?.Invoke(this, new ColumnActionEventArgs(col));
            }
            finally { _busy--; }
        }

        /// <summary>A value entered on the new-row line: a new object (from GetNewRow) is given it and added to the list.</summary>
        private void AddNewRow(GridEXColumn col, object value)
        {
            if (value == null || value is DBNull || (value is string s && s.Length == 0))
                return;
            var args = new GetNewRowEventArgs();
            GetNewRow?.Invoke(this, args);
            object item = args.NewRow ?? Activator.CreateInstance(ListBindingHelper.GetListItemType(_list));
            SetValue(item, col.DataMember, value);
            _busy++;
            try
            {
                _list.Add(item);
                if (!(_list is IBindingList))
                    Rebuild();
            }
            finally { _busy--; }
        }

        private bool EditingCancelled(GridEXColumn col)
        {
            var args = new EditingCellEventArgs(col);
            EditingCell?.Invoke(this, args);
            return args.Cancel;
        }

        #endregion

        /// <summary>The grid shown: a right-click on a selected row leaves the selection as it is (Mono's moves it).</summary>
        private sealed class Grid : DataGridView
        {
            protected override void OnMouseDown(MouseEventArgs e)
            {
                int row = HitTest(e.X, e.Y).RowIndex;
                if (e.Button != MouseButtons.Right || row < 0 || !Rows[row].Selected)
                    base.OnMouseDown(e);
            }
        }
    }
}
