// Stand-in for the Janus Windows Forms GridEX control (Janus.Windows.GridEX), written from the project's calls:
// the hosted DataGridView, kept in line with the table and the rows in view, and its painting and editing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public partial class GridEX
    {
        internal void ColumnsChanged()
        {
            InvalidateRows();
            RequestSync();
        }

        internal void RequestSync()
        {
            _syncPending = true;
            if (IsHandleCreated && !_syncPosted)
            {
                _syncPosted = true;
                BeginInvoke(new Action(() => { _syncPosted = false; if (!IsDisposed) SyncIfPending(); }));
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SyncIfPending();
        }

        /// <summary>Brings the DataGridView's columns, rows and selection in line with the table and the rows in view.</summary>
        private void SyncIfPending()
        {
            if (!_syncPending || _busy > 0)
                return;
            _syncPending = false;
            if (_grid.IsCurrentCellInEditMode)
                _grid.EndEdit();
            _suppress++;
            var cols = RootTable?.Columns.Items ?? new List<GridEXColumn>();
            bool rebuild = _grid.ColumnCount != cols.Count || _rowHeight != (RootTable?.RowHeight ?? 0)
                || cols.Where((c, i) => !ReferenceEquals(_grid.Columns[i].Tag, c) || (_grid.Columns[i] is DataGridViewCheckBoxColumn) != (c.ColumnType == ColumnType.CheckBox)).Any();
            if (rebuild)
            {
                _editor.Close();
                _grid.RowCount = 0;
                _grid.Columns.Clear();
                _rowHeight = RootTable?.RowHeight ?? 0;
                if (_rowHeight > 0)
                    _grid.RowTemplate.Height = _rowHeight;
                foreach (var c in cols)
                    _grid.Columns.Add(c.ColumnType == ColumnType.CheckBox ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn());
                for (int i = 0; i < cols.Count; i++)
                    _grid.Columns[i].Tag = cols[i];
            }
            foreach (DataGridViewColumn dc in _grid.Columns)
            {
                var c = (GridEXColumn)dc.Tag;
                dc.HeaderText = c.Caption;
                dc.Width = c.Width;
                dc.FillWeight = Math.Max(1, c.Width);
                dc.Visible = c.Visible;
                dc.Resizable = c.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
                dc.ReadOnly = !Editable(c) || c.ColumnType == ColumnType.CheckBox || c.EditType == EditType.DropDownList;
                dc.DefaultCellStyle.WrapMode = c.WordWrap ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
                dc.SortMode = AutomaticSort ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                if (AutomaticSort)
                    dc.HeaderCell.SortGlyphDirection = c != _sortColumn ? SortOrder.None : _sortDescending ? SortOrder.Descending : SortOrder.Ascending;
                if (dc is DataGridViewTextBoxColumn tc && c.MaxLength > 0)
                    tc.MaxInputLength = c.MaxLength;
            }
            int count = _grid.ColumnCount == 0 ? 0 : Offset + _view.Count + (NewRowShown ? 1 : 0);
            if (_grid.RowCount != count)
                _grid.RowCount = count;
            if (_pendingSelection != null)
            {
                var set = new HashSet<object>(_pendingSelection);
                _pendingSelection = null;
                _grid.ClearSelection();
                foreach (var row in _view.Where(r => r.DataRow != null && set.Contains(r.DataRow)))
                    _grid.Rows[Offset + row.Position].Selected = true;
            }
            _grid.Invalidate();
            _suppress--;
            RaiseSelectionChanged();
        }

        private GridEXRow RowAt(int gridRow)
        {
            int position = gridRow - Offset;
            return position >= 0 && position < _view.Count ? _view[position] : null;
        }

        private GridEXColumn Col(int gridColumn) { return (GridEXColumn)_grid.Columns[gridColumn].Tag; }

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var col = Col(e.ColumnIndex);
            var row = RowAt(e.RowIndex);
            if (col.ColumnType == ColumnType.CheckBox)
                e.Value = row != null && GetValue(row.DataRow, col.DataMember) is bool b && b;
            else if (row != null)
                e.Value = FormatCell(row, col);
        }

        private void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var col = Col(e.ColumnIndex);
            var row = RowAt(e.RowIndex);
            if (row == null)
            {
                if (e.RowIndex >= Offset && NewRowShown)
                    AddNewRow(col, e.Value);
            }
            else if ((e.Value == null || e.Value is DBNull ? string.Empty : e.Value.ToString()) != FormatCell(row, col))
                WriteCell(row, col, e.Value);
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var row = e.RowIndex < 0 ? null : RowAt(e.RowIndex);
            var style = row?.Cells[Col(e.ColumnIndex)]?.FormatStyle;
            if (style != null && !style.ForeColor.IsEmpty)
                e.CellStyle.ForeColor = style.ForeColor;
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var col = Col(e.ColumnIndex);
            var row = RowAt(e.RowIndex);
            Rectangle bounds = e.CellBounds;
            if (row == null)
            {
                // The filter row shows each column's filter; the new-row line its info text in the first column.
                bool filterRow = e.RowIndex < Offset;
                e.PaintBackground(e.ClipBounds, false);
                string text = filterRow ? (_filters.TryGetValue(col, out string f) ? f : null)
                    : (e.ColumnIndex == _grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index ? RootTable.NewRowInfoText : null);
                Color color = filterRow || NewRowFormatStyle.ForeColor.IsEmpty ? SystemColors.GrayText : NewRowFormatStyle.ForeColor;
                TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, bounds, color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                e.Handled = true;
                return;
            }
            if (col.ColumnType != ColumnType.Image && col.ColumnType != ColumnType.ImageAndText && col.ButtonStyle != ButtonStyle.Ellipsis)
                return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            int image = ImageIndex(row, col);
            if (_imageList != null && image >= 0 && image < _imageList.Images.Count)
            {
                Size size = _imageList.ImageSize;
                _imageList.Draw(e.Graphics, bounds.X + 2, bounds.Y + (bounds.Height - size.Height) / 2, image);
                bounds = new Rectangle(bounds.X + size.Width + 4, bounds.Y, bounds.Width - size.Width - 4, bounds.Height);
            }
            if (col.ButtonStyle == ButtonStyle.Ellipsis)
            {
                var button = new Rectangle(bounds.Right - 18, bounds.Y + 1, 17, bounds.Height - 3);
                ControlPaint.DrawButton(e.Graphics, button, ButtonState.Normal);
                TextRenderer.DrawText(e.Graphics, "...", e.CellStyle.Font, button, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                bounds.Width -= 18;
            }
            if (col.ColumnType != ColumnType.Image)
            {
                bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
                TextRenderer.DrawText(e.Graphics, FormatCell(row, col), e.CellStyle.Font, bounds,
                    selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            e.Handled = true;
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = e.RowIndex < Offset || EditingCancelled(Col(e.ColumnIndex));
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var col = Col(e.ColumnIndex);
            var row = RowAt(e.RowIndex);
            if (e.RowIndex < Offset)
            {
                if (col.FilterEditType != FilterEditType.NoEdit)
                    ShowFilterEditor(col, e.ColumnIndex);
                return;
            }
            if (row != null && col.ButtonStyle == ButtonStyle.Ellipsis && e.X >= _grid.Columns[e.ColumnIndex].Width - 18)
            {
                ColumnButtonClick?.Invoke(this, new ColumnActionEventArgs(col));
                return;
            }
            if (!Editable(col) || (row == null && !NewRowShown))
                return;
            if (col.ColumnType == ColumnType.CheckBox && row != null)
            {
                if (!EditingCancelled(col))
                    WriteCell(row, col, !(GetValue(row.DataRow, col.DataMember) is bool b && b));
            }
            else if (col.EditType == EditType.DropDownList && !EditingCancelled(col))
            {
                object value = row == null ? null : GetValue(row.DataRow, col.DataMember);
                _editor.Show(_grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false), ComboBoxStyle.DropDownList, col.ValueList.Items.ToArray(),
                    col.ValueList.Items.FirstOrDefault(i => Equals(i.Value, value)), null, chosen =>
                    {
                        if (!(chosen is GridEXValueListItem item))
                            return;
                        if (row != null)
                            WriteCell(row, col, item.Value);
                        else
                            AddNewRow(col, item.Value);
                    });
            }
        }

        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (_suppress > 0)
                return;
            // The filter row and the new-row line are never selected. The grid raises this once per row when many
            // change, so SelectionChanged is raised once afterwards.
            _suppress++;
            foreach (int i in new[] { 0, _grid.RowCount - 1 })
                if (i >= 0 && RowAt(i) == null && _grid.Rows[i].Selected)
                    _grid.Rows[i].Selected = false;
            _suppress--;
            if (!_selectionPosted && IsHandleCreated)
            {
                _selectionPosted = true;
                BeginInvoke(new Action(() => { _selectionPosted = false; if (!IsDisposed) RaiseSelectionChanged(); }));
            }
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var row = e.RowIndex < 0 ? null : RowAt(e.RowIndex);
            if (row != null)
                RowDoubleClick?.Invoke(this, new RowActionEventArgs(row));
        }

        private void Grid_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < Offset && BuiltInTexts.TryGetValue(GridEXBuiltInText.FilterRow_FilterBy, out string text))
                e.ToolTipText = text;
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!AutomaticSort || e.Button != MouseButtons.Left)
                return;
            var col = Col(e.ColumnIndex);
            _sortDescending = col == _sortColumn && !_sortDescending;
            _sortColumn = col;
            Rebuild();
        }

        private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= EditingControl_KeyPress;
            e.Control.KeyPress += EditingControl_KeyPress;
        }

        private void EditingControl_KeyPress(object sender, KeyPressEventArgs e) { OnKeyPress(e); }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            var cell = _grid.CurrentCell;
            if (e.Handled || e.KeyCode != Keys.Space || cell == null)
                return;
            var col = Col(cell.ColumnIndex);
            var row = RowAt(cell.RowIndex);
            if (row != null && col.ColumnType == ColumnType.CheckBox && Editable(col) && !EditingCancelled(col))
            {
                WriteCell(row, col, !(GetValue(row.DataRow, col.DataMember) is bool b && b));
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _list is IBindingList bindingList)
                bindingList.ListChanged -= List_ListChanged;
            base.Dispose(disposing);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _grid.Focus();
        }

        /// <summary>The filter row's editor: the column's distinct shown texts; the filter follows the text as it changes.</summary>
        private void ShowFilterEditor(GridEXColumn col, int gridColumn)
        {
            var texts = (_list?.Cast<object>() ?? new object[0]).Select(o => FormatCell(new GridEXRow(this, o), col))
                .Where(t => t.Length > 0).Distinct().OrderBy(t => t).Prepend(string.Empty).ToArray();
            _editor.Show(_grid.GetCellDisplayRectangle(gridColumn, 0, false), ComboBoxStyle.DropDown, texts, null, _filters.TryGetValue(col, out string f) ? f : string.Empty, chosen =>
            {
                string text = chosen as string ?? string.Empty;
                if (text.Length == 0)
                    _filters.Remove(col);
                else
                    _filters[col] = text;
                Rebuild();
            });
        }
    }
}
