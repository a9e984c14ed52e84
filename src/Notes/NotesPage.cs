/*
 * Shows parsed calendar events as notes in a GridEX grid, where the user can tick rows, copy
 * selected rows to the clipboard and export ticked rows to an Excel worksheet.
 * InternalItemsDeserialize wraps each incoming EventParseInfo in an Aggregated<NoteDataInfo> with
 * a 1-based index and a check state, binds the resulting list, and builds the columns through
 * InitGrid on the first bind. The grid's selection and cell-change handlers enable the copy and
 * export commands, and InternalModifyToolStripItems replays them to refresh that state.
 * CheckedItems and SelectedItems read the wrapped NoteDataInfo values back out of the grid rows.
 */
namespace Pages.Notes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ContentManager.Configuration;
    using Janus.Windows.GridEX;
    using Localization.Properties;
    using Microsoft.Office.Interop.Excel;
    using Pages.Base;
    using Pages.Data;
    using Parser.Calendar;
    using Parser.Note;
    using Utilities.Extensions;
    using Wpf.Other;
    using _Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Grid page for notes whose default toolbar and context menu are built in InitializeComponent
    /// and handed to the base class through DefaultToolBar and DefaultMenu.
    /// </summary>
    public class NotesPage : DataPage
    {
        #region Override Members

        /// <summary>
        /// Exports only for ExportType.ExportAll and only when at least one row is ticked; every
        /// other case returns false without touching the worksheet.
        /// </summary>
        public override bool InternalExportExcel(Worksheet worksheet, ExportType exType)
        {
            if (null == worksheet)
                return false;
            if(ExportType.ExportAll == exType)
            {
                var items = CheckedItems;
                if(0 < items.Count)
                {
                    // The sheet takes the page's localized name before the ticked rows are written
                    // to it.
                    worksheet.Name = LocalizedName;
                    return ExcelExport.PageExportAll(worksheet, CheckedItems);
                }
            }
            return false;
        }

        /// <summary>
        /// Loading replaces any current content: when rows exist, the grid is unbound and its
        /// filters are removed so a leftover filter cannot hide the new rows. If items is not an
        /// IList&lt;EventParseInfo&gt; or is empty, the grid is left without a new binding.
        /// </summary>
        protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            if (0 < Count)
            {
                try
                {
                    // Unbinding sits in an empty catch, so a failure here does not stop the
                    // filters from being removed or the new list from being bound.
                    _DataGrid.SetDataBinding(null, string.Empty);
                }
                catch
                {
                }
                _DataGrid.RemoveFilters();
            }
            var events = items as IList<EventParseInfo>;
            if (null != events && 0 < events.Count)
            {
                // Indexes are 1-based, and chkItems is matched against them. With typeChk set to
                // neither CheckAll nor UncheckAll and chkItems {2}, only the second event is
                // ticked. IsChecked reads index before Index = index++ advances it, so both use
                // the same number.
                int index = 1;
                _DataGrid.SetDataBinding(events.Aggregate(new BindingList<Aggregated<NoteDataInfo>>(), (seed, item) =>
                    {
                        seed.Add(new Aggregated<NoteDataInfo>()
                        {
                            Item = new NoteDataInfo()
                            {
                                Subject = item.Subject,
                                Description = item.Description,
                                EventStart = item.EventStart,
                                EventEnd = item.EventEnd
                            },
                            IsChecked = (TypeChecked.CheckAll == typeChk) || ((typeChk != TypeChecked.UncheckAll) && chkItems.Contains(index)),
                            Index = index++
                        });
                        return seed;
                    }), string.Empty);
                // Columns are built only when the grid has no root table yet, so later reloads
                // keep the existing column layout.
                if(null == _DataGrid.RootTable)
                    InitGrid();
            }
        }

        protected override void InternalModifyToolStripItems()
        {
            // The handlers ignore their arguments and only recompute which commands are enabled,
            // so they can be called directly with placeholder arguments.
            DataGrid_CellValueChanged(_DataGrid, null);
            DataGrid_SelectionChanged(_DataGrid, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        protected override ContextMenuStrip DefaultMenu
        {
            get { return m_DefaultMenu; }
        }
        protected override ToolStrip DefaultToolBar
        {
            get { return m_DefaultToolBar; }
        }
        #endregion Override Members

        #region Component Designer generated code

        /// <summary>
        /// Container for designer components such as the context menu; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStrip m_DefaultToolBar;
        private ToolStripButton btnCopy;
        private ContextMenuStrip m_DefaultMenu;
        private ToolStripMenuItem menuCopy;
        private ToolStripMenuItem menuFind;
        private ToolStripSeparator separator2;
        private ToolStripSeparator separator3;
        private ToolStripMenuItem menuPrint;
        private ToolStripMenuItem menuPrintPreview;
        private ToolStripSeparator separator4;
        private ToolStripMenuItem menuExport;
        private ToolStripMenuItem menuImport;
        private ToolStripMenuItem menuExportExcel;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotesPage));
            this.m_DefaultToolBar = new ToolStrip();
            this.btnCopy = new ToolStripButton();
            this.m_DefaultMenu = new ContextMenuStrip(this.components);
            this.menuCopy = new ToolStripMenuItem();
            this.menuFind = new ToolStripMenuItem();
            this.separator2 = new ToolStripSeparator();
            this.separator3 = new ToolStripSeparator();
            this.menuPrint = new ToolStripMenuItem();
            this.menuPrintPreview = new ToolStripMenuItem();
            this.separator4 = new ToolStripSeparator();
            this.menuExport = new ToolStripMenuItem();
            this.menuExportExcel = new ToolStripMenuItem();
            this.menuImport = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            this.m_DefaultToolBar.SuspendLayout();
            this.m_DefaultMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DataGrid
            // 
            resources.ApplyResources(this._DataGrid, "_DataGrid");
            this._DataGrid.KeyUp += new KeyEventHandler(this.DataGrid_KeyUp);
            this._DataGrid.SelectionChanged += new EventHandler(this.DataGrid_SelectionChanged);
            this._DataGrid.CellValueChanged += new ColumnActionEventHandler(this.DataGrid_CellValueChanged);
            // 
            // m_DefaultToolBar
            // 
            this.m_DefaultToolBar.GripStyle = ToolStripGripStyle.Hidden;
            this.m_DefaultToolBar.Items.AddRange(new ToolStripItem[] {
                this.btnCopy});
            resources.ApplyResources(this.m_DefaultToolBar, "m_DefaultToolBar");
            this.m_DefaultToolBar.Name = "m_DefaultToolBar";
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Click += new EventHandler(this.MenuCopy_Click);
            // 
            // m_DefaultMenu
            // 
            this.m_DefaultMenu.Items.AddRange(new ToolStripItem[] {
                this.menuCopy,
                this.menuFind,
                this.separator2,
                this.separator3,
                this.menuPrint,
                this.menuPrintPreview,
                this.separator4,
                this.menuExport,
                this.menuImport});
            this.m_DefaultMenu.Name = "contextMenu";
            resources.ApplyResources(this.m_DefaultMenu, "m_DefaultMenu");
            // 
            // menuCopy
            // 
            resources.ApplyResources(this.menuCopy, "menuCopy");
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Click += new EventHandler(this.MenuCopy_Click);
            // 
            // menuFind
            // 
            resources.ApplyResources(this.menuFind, "menuFind");
            this.menuFind.Name = "menuFind";
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            resources.ApplyResources(this.separator2, "separator2");
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            resources.ApplyResources(this.separator3, "separator3");
            // 
            // menuPrint
            // 
            resources.ApplyResources(this.menuPrint, "menuPrint");
            this.menuPrint.Name = "menuPrint";
            // 
            // menuPrintPreview
            // 
            resources.ApplyResources(this.menuPrintPreview, "menuPrintPreview");
            this.menuPrintPreview.Name = "menuPrintPreview";
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            resources.ApplyResources(this.separator4, "separator4");
            // 
            // menuExport
            // 
            this.menuExport.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuExportExcel});
            this.menuExport.Name = "menuExport";
            resources.ApplyResources(this.menuExport, "menuExport");
            // 
            // menuExportExcel
            // 
            resources.ApplyResources(this.menuExportExcel, "menuExportExcel");
            this.menuExportExcel.Name = "menuExportExcel";
            this.menuExportExcel.Click += new EventHandler(this.MenuExportExcel_Click);
            // 
            // menuImport
            // 
            resources.ApplyResources(this.menuImport, "menuImport");
            this.menuImport.Name = "menuImport";
            // 
            // NotesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_DefaultToolBar);
            this.Name = "NotesPage";
            this.Controls.SetChildIndex(this._DataGrid, 0);
            this.Controls.SetChildIndex(this.m_DefaultToolBar, 0);
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this.m_DefaultToolBar.ResumeLayout(false);
            this.m_DefaultToolBar.PerformLayout();
            this.m_DefaultMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        /// <summary>
        /// RetrieveStructure creates the root table from the bound data, and its generated columns
        /// are then cleared, so the grid shows only the four columns added below. The keys with an
        /// Item. prefix reach through the Aggregated wrapper into NoteDataInfo.
        /// </summary>
        private void InitGrid()
        {
            _DataGrid.RetrieveStructure();
            _DataGrid.RootTable.Columns.Clear();
#pragma warning disable 612,618
            // Warnings 612 and 618 are the obsolete-member warnings, raised here by setting
            // AllowEdit.
            _DataGrid.RootTable.AllowEdit = InheritableBoolean.True; // true
#pragma warning restore 612,618
            // Of the four columns, only this check box column has an edit type. Ticking it raises
            // CellValueChanged, which updates whether Excel export is available.
            GridEXColumn gridColumn = _DataGrid.RootTable.Columns.Add("IsChecked", ColumnType.CheckBox, EditType.CheckBox);
            gridColumn.Width = 30;
            gridColumn.Caption = string.Empty;
            gridColumn.AllowSize = false;
            gridColumn.Selectable = true;
            gridColumn.FilterEditType = FilterEditType.NoEdit;

            gridColumn = _DataGrid.RootTable.Columns.Add("Index", ColumnType.Text, EditType.NoEdit);
            gridColumn.Width = 45;
            gridColumn.Caption = Resources.g_strIndex;

            gridColumn = _DataGrid.RootTable.Columns.Add("Item.Subject", ColumnType.Text, EditType.NoEdit);
            gridColumn.MaxLines = 3;
            gridColumn.WordWrap = true;
            gridColumn.Caption = Resources.g_strNoteText;
            gridColumn.FilterEditType = FilterEditType.Combo;

            gridColumn = _DataGrid.RootTable.Columns.Add("Item.EventStart", ColumnType.Text, EditType.NoEdit);
            gridColumn.Caption = Resources.g_strStartTime;
            gridColumn.FormatMode = FormatMode.DataDisplayFormat;
            gridColumn.FilterEditType = FilterEditType.Combo;
            gridColumn.FormatString = DateTimePattern.ShortDateShortTimePattern;
        }

        public NotesPage()
            : base(GlobalTypes.eType.Notes)
        {
            InitializeComponent();
        }

        public void MenuCopy_Click(object sender, EventArgs e)
        {
            // With no selected rows there is nothing to copy, and the clipboard is left unchanged.
            if (0 == CountSelected)
                return;
            ClipboardCopy.ClipboardExport(SelectedItems);
        }

        private void MenuExportExcel_Click(object sender, EventArgs e)
        {
            ExportImportExcel(true);
        }

        private void DataGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            // Export needs at least one ticked row and an Excel installation, which matches the
            // non-empty requirement in InternalExportExcel.
            menuExportExcel.Enabled = (0 < CountChecked && ExcelInstalled);
        }

        private void DataGrid_SelectionChanged(object sender, EventArgs e)
        {
            menuCopy.Enabled = btnCopy.Enabled = (0 < CountSelected); 
        }

        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    // Ctrl+B returns without setting Handled.
                    case Keys.B:
                        return;
                    case Keys.C:
                        MenuCopy_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                        break;
                    case Keys.A:
                        // The handler is detached while all rows are selected, so it is not raised
                        // during the bulk selection. It is then called once afterwards.
                        _DataGrid.SelectionChanged -= DataGrid_SelectionChanged;
                        _DataGrid.SelectAllRows();
                        _DataGrid.SelectionChanged += DataGrid_SelectionChanged;
                        DataGrid_SelectionChanged(_DataGrid, EventArgs.Empty);
                        e.Handled = true;
                        break;
                }
            }
        }

        #region PropertiesAndField

        /// <summary>
        /// Walks the grid's data rows in order and keeps each ticked wrapper's NoteDataInfo. Rows
        /// whose DataRow is not an Aggregated&lt;NoteDataInfo&gt; are skipped, and an empty list is
        /// returned when there is no grid or there are no rows.
        /// </summary>
        private IList<NoteDataInfo> CheckedItems
        {
            get
            {
                if (null == _DataGrid || null == _DataGrid.GetDataRows())
                    return new List<NoteDataInfo>();
                return _DataGrid.GetDataRows().Aggregate(new List<NoteDataInfo>(), (seed, row) =>
                    {
                        var rowValue = row.DataRow as Aggregated<NoteDataInfo>;
                        if ((null != rowValue) && rowValue.IsChecked)
                            seed.Add(rowValue.Item);
                        return seed;
                    });
            }
        }

        /// <summary>
        /// Same projection as CheckedItems, but taken over the grid's selected rows and ignoring
        /// the tick state, so unticked selected rows are copied too.
        /// </summary>
        private IList<NoteDataInfo> SelectedItems
        {
            get
            {
                if (null == _DataGrid || null == _DataGrid.SelectedItems)
                    return new List<NoteDataInfo>();

                return _DataGrid.SelectedItems.Cast<GridEXSelectedItem>().Aggregate(new List<NoteDataInfo>(), (seed, row) =>
                {
                    var rowValue = row.GetRow().DataRow as Aggregated<NoteDataInfo>;
                    if (null != rowValue)
                        seed.Add(rowValue.Item);
                    return seed;
                });
            }
        }

        #endregion /PropertiesAndField
    }
}
