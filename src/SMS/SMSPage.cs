/*
 * Shows SMS records in a grid, with a read-only rich text panel that details the first selected
 * row, and offers copy, find, print, print preview and Excel export. Records arrive through
 * InternalItemsDeserialize, which wraps each SMsDataInfo in an Aggregated entry that carries a
 * check flag and a 1-based index, binds the grid, and builds the columns the first time only. The
 * selection drives the detail panel, clipboard copy and the starting point of find-next. The check
 * boxes drive which records are printed or exported. Printing keeps its state in fields across
 * page callbacks: BeginPrint resets it, page one snapshots the checked items and column widths,
 * and later pages continue from the saved entry index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using ContentManager.Configuration;

using ExtendedPrint;

using Janus.Windows.GridEX;

using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

using Pages.BaseForms;
using Pages.Data;
using Pages.Search;

using Parser.SMS;

using Utilities;
using Utilities.Extensions;

using Wpf.Other;

namespace Pages.SMS
{
    public partial class SMsPage : DataPage
    {
        /// <summary>
        /// Fractions of the margin width for the nine print columns, in the order of GetTitleRow;
        /// they sum to 1.0. With a 650 unit margin width the message column gets 650 * 0.19 =
        /// 123.5.
        /// </summary>
        private static readonly float[] fColumnsPersent = new float[] { 0.06f, 0.12f, 0.13f, 0.19f, 0.14f, 0.12f, 0.08f, 0.08f, 0.08f };
        /// <summary>
        /// Color used for the field labels that DataGrid_SelectionChanged writes into the detail
        /// panel.
        /// </summary>
        private static readonly Color _SelectionColor = Color.Blue;
        /// <summary>
        /// Font used for those same labels in the detail panel.
        /// </summary>
        private static readonly Font _SelectionFont = new Font("Microsoft Sans Serif", 10.25f);



        /// <summary>
        /// The image order here matters: DataGrid_FormattingRow casts each item's eIcon to an int
        /// and uses it as an index into this list.
        /// </summary>
        private System.Windows.Forms.ImageList SMSImageList;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip m_DefaultMenu;
        private System.Windows.Forms.ToolStripMenuItem menuPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem menuPrint;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStrip m_DefaultToolBar;
        private System.Windows.Forms.ToolStripSeparator separator4;
        private System.Windows.Forms.ToolStripMenuItem menuFind;
        private System.Windows.Forms.ToolStripMenuItem menuFindNext;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuCopy;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.SplitContainer m_ChronoSplitContainer;
        private System.Windows.Forms.RichTextBox _MsgViewTextBox;
        private System.Windows.Forms.ToolStripMenuItem menuExport;
        private System.Windows.Forms.ToolStripMenuItem menuExportExcel;


        /// <summary>
        /// Passes the SMS page type and a new SMSFindForm to DataPage; the find handlers below use
        /// that form through FindForm.
        /// </summary>
        public SMsPage()
            : base(GlobalTypes.eType.SMessage, new SMSFindForm())
        {
            InitializeComponent();

        }


        /// <summary>
        /// Rebuilds the detail panel from scratch on every selection change.
        /// InternalModifyToolStripItems and the Ctrl+A handler also call it directly to refresh the
        /// panel.
        /// </summary>
        void DataGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Copy stays enabled only while at least one row is selected, whether or not that row
            // is checked.
            btnCopy.Enabled =
            menuCopy.Enabled = (CountSelected > 0);
            _MsgViewTextBox.Clear();
            // With nothing selected, the panel is left empty.
            if (CountSelected == 0) return;

            // Only the first selected row is shown. A row whose DataRow is not an
            // Aggregated<SMsDataInfo> yields null and leaves the panel empty.
            Aggregated<SMsDataInfo> d = _DataGrid.SelectedItems[0].GetRow().DataRow as Aggregated<SMsDataInfo>;
            if (d == null) return;

            // The font and color are set before each label is written through SelectedText, so
            // that label is inserted with the highlight style at the caret.
            _MsgViewTextBox.SelectionFont = _SelectionFont;
            _MsgViewTextBox.SelectionColor = _SelectionColor;
            _MsgViewTextBox.SelectedText = Localization.Properties.Resources.g_strNumber + ":\n";
            _MsgViewTextBox.SelectedText = d.Item.Number + "\n\n";

            _MsgViewTextBox.SelectionFont = _SelectionFont;
            _MsgViewTextBox.SelectionColor = _SelectionColor;
            _MsgViewTextBox.SelectedText = Localization.Properties.Resources.g_strName + ":\n";
            _MsgViewTextBox.SelectedText = d.Item.Name + "\n\n";

            _MsgViewTextBox.SelectionFont = _SelectionFont;
            _MsgViewTextBox.SelectionColor = _SelectionColor;
            _MsgViewTextBox.SelectedText = Localization.Properties.Resources.g_strMessage + ":\n";
            _MsgViewTextBox.SelectedText = d.Item.Message + "\n\n";

            _MsgViewTextBox.SelectionFont = _SelectionFont;
            _MsgViewTextBox.SelectionColor = _SelectionColor;
            _MsgViewTextBox.SelectedText = "SMSC:\n";
            _MsgViewTextBox.SelectedText = d.Item.SMSC + "\n\n";
        }
        /// <summary>
        /// Print, preview and Excel export depend on the check boxes, not the selection.
        /// InternalModifyToolStripItems also calls this handler with a null argument to refresh
        /// them.
        /// </summary>
        void DataGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            menuPrint.Enabled =
            menuExportExcel.Enabled =
            menuPrintPreview.Enabled = CountChecked > 0;
        }

        void MenuPrintPreview_Click(object sender, EventArgs e)
        {
            // This guard tests the grid's row count only. If rows exist but none is checked, Init
            // returns false on page one and the job ends with no page drawn.
            if (_DataGrid.RowCount == 0) { ExPrint.NothingToPrintMsg(AppConfig.Title); return; }

            PrintPreview();
        }
        void MenuPrint_Click(object sender, EventArgs e)
        {
            if (_DataGrid.RowCount == 0) { ExPrint.NothingToPrintMsg(AppConfig.Title); return; }

            Print();
        }

        void MenuExportExcel_Click(object sender, EventArgs e)
        {
            ExportImportExcel(true);
        }
        void MenuCopy_Click(object sender, EventArgs e)
        {
            ClipBoardCopy();
        }
        void MenuFind_Click(object sender, EventArgs e)
        {
            // Find does nothing while the page is hidden or the find form has been disposed.
            if (FindForm == null || FindForm.IsDisposed || !IsVisible) return;
            FindForm.Show();
            FindForm.Activate();
        }
        void MenuFindNext_Click(object sender, EventArgs e)
        {
            if (FindForm == null || FindForm.IsDisposed || !IsVisible) return;

            // Passes the find form as the sender, because OnFindNextClick only proceeds when the
            // sender casts to SMSFindForm.
            OnFindNextClick(FindForm, null);
        }

        void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control) switch (e.KeyCode)
                {
                    case Keys.A:
                        // The handler is detached so that SelectAllRows does not rebuild the
                        // detail panel during the select-all. It is then invoked once by hand so
                        // the panel and the copy state match the final selection.
                        _DataGrid.SelectionChanged -= new EventHandler(DataGrid_SelectionChanged);
                        _DataGrid.SelectAllRows();
                        _DataGrid.SelectionChanged += new EventHandler(DataGrid_SelectionChanged);
                        DataGrid_SelectionChanged(_DataGrid, EventArgs.Empty);
                        e.Handled = true;
                        break;
                    case Keys.C:
                        // Ctrl+C copies the selected rows, the same as the copy menu item and the
                        // toolbar button.
                        MenuCopy_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                        break;
                }
        }

        /*----------------------------------------------------WORKING WITH DATAGRID-------------------------------------------------------------*/
        #region Private Property
        private IList<SMsDataInfo> CheckedItems
        {
            get
            {
                // Builds a new list on each call, in the grid's row order, holding only entries
                // whose check box is set. It returns an empty list when the grid or its rows are
                // null, so callers only need to test Count.
                return _DataGrid == null || _DataGrid.GetDataRows() == null
                    ? new List<SMsDataInfo>()
                    : _DataGrid.GetDataRows().Aggregate(
                        new List<SMsDataInfo>(),
                        (seed, row) =>
                        {
                            Aggregated<SMsDataInfo> item = row.DataRow as Aggregated<SMsDataInfo>;
                            if (item != null && item.IsChecked)
                                seed.Add(item.Item);

                            return seed;
                        });
            }
        }
        private IList<SMsDataInfo> SelectedItems
        {
            get
            {
                // Collects the selected rows in selection order, ignoring check state; rows that
                // are not Aggregated entries are skipped.
                return _DataGrid == null || _DataGrid.SelectedItems == null
                    ? new List<SMsDataInfo>()
                    : _DataGrid.SelectedItems.Cast<GridEXSelectedItem>().Aggregate(
                        new List<SMsDataInfo>(),
                        (seed, row) =>
                        {
                            Aggregated<SMsDataInfo> item = row.GetRow().DataRow as Aggregated<SMsDataInfo>;
                            if (item != null)
                                seed.Add(item.Item);

                            return seed;
                        });
            }
        }
        #endregion



        #region Context Menu Tool Strip Members
        /// <summary>
        /// Exports only checked records. It returns false for a null worksheet, when nothing is
        /// checked, or for an export type other than the two handled here.
        /// </summary>
        public override bool InternalExportExcel(Worksheet worksheet, ExportType exType)
        {
            if (worksheet == null) return false;

            IList<SMsDataInfo> items = CheckedItems;
            if (0 < items.Count)
                switch (exType)
                {
                    case ExportType.ExportNameRef: return ExcelExport.PageExportContactIden(worksheet, items, LocalizedName);
                    case ExportType.ExportAll:
                        // Only the full export renames the worksheet to the page's localized name
                        // before filling it.
                        worksheet.Name = LocalizedName;
                        return ExcelExport.PageExportAll(worksheet, items);
                }
            return false;
        }
        protected override void InternalModifyToolStripItems()
        {
            // The export submenu is enabled only when Excel is available. The handlers below are
            // then run with null arguments so every menu and toolbar state matches the current
            // grid data.
            menuExport.Enabled = ExcelInstalled;

            DataGrid_CellValueChanged(_DataGrid, null);
            DataGrid_SelectionChanged(_DataGrid, null);
            SetFindMenuItems();
        }

        protected override ContextMenuStrip DefaultMenu { get { return m_DefaultMenu; } }
        protected override ToolStrip DefaultToolBar { get { return m_DefaultToolBar; } }
        /// <summary>
        /// Copies the selected records rather than the checked ones, and does nothing when no row
        /// is selected.
        /// </summary>
        private void ClipBoardCopy()
        {
            IList<SMsDataInfo> items = SelectedItems;
            if (0 < items.Count)
                ClipboardCopy.ClipboardExport(items);
        }
        #endregion
        #region COMPONENT DESIGNER GENERATED CODE

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose( bool disposing )
        {
            // Releases the designer-created components, such as the image list and the context
            // menu, and then lets the base class dispose the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMsPage));
            this.m_ChronoSplitContainer = new System.Windows.Forms.SplitContainer();
            this._MsgViewTextBox = new System.Windows.Forms.RichTextBox();
            this.SMSImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_DefaultMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DefaultToolBar = new System.Windows.Forms.ToolStrip();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            this.m_ChronoSplitContainer.Panel1.SuspendLayout();
            this.m_ChronoSplitContainer.Panel2.SuspendLayout();
            this.m_ChronoSplitContainer.SuspendLayout();
            this.m_DefaultMenu.SuspendLayout();
            this.m_DefaultToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DataGrid
            // 
            this._DataGrid.ImageList = this.SMSImageList;
            resources.ApplyResources(this._DataGrid, "_DataGrid");
            this._DataGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DataGrid_KeyUp);
            this._DataGrid.SelectionChanged += new System.EventHandler(this.DataGrid_SelectionChanged);
            this._DataGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);
            this._DataGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.DataGrid_CellValueChanged);
            // 
            // m_ChronoSplitContainer
            // 
            resources.ApplyResources(this.m_ChronoSplitContainer, "m_ChronoSplitContainer");
            this.m_ChronoSplitContainer.Name = "m_ChronoSplitContainer";
            // 
            // m_ChronoSplitContainer.Panel1
            // 
            this.m_ChronoSplitContainer.Panel1.Controls.Add(this._DataGrid);
            // 
            // m_ChronoSplitContainer.Panel2
            // 
            this.m_ChronoSplitContainer.Panel2.Controls.Add(this._MsgViewTextBox);
            // 
            // _MsgViewTextBox
            // 
            this._MsgViewTextBox.AllowDrop = true;
            this._MsgViewTextBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._MsgViewTextBox, "_MsgViewTextBox");
            this._MsgViewTextBox.Name = "_MsgViewTextBox";
            this._MsgViewTextBox.ReadOnly = true;
            this._MsgViewTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.Page_DragDrop);
            this._MsgViewTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.Page_DragEnter);
            // 
            // SMSImageList
            // 
            this.SMSImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SMSImageList.ImageStream")));
            this.SMSImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.SMSImageList.Images.SetKeyName(0, "SMS Unknown.ico");
            this.SMSImageList.Images.SetKeyName(1, "SMS In.ico");
            this.SMSImageList.Images.SetKeyName(2, "SMS Out.ico");
            this.SMSImageList.Images.SetKeyName(3, "SMS Drafts.ico");
            this.SMSImageList.Images.SetKeyName(4, "SMS Grey In.ico");
            this.SMSImageList.Images.SetKeyName(5, "SMS Grey Out.ico");
            this.SMSImageList.Images.SetKeyName(6, "SMS Grey Draft.ico");
            this.SMSImageList.Images.SetKeyName(7, "SMS Archive.ico");
            // 
            // m_DefaultMenu
            // 
            this.m_DefaultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopy,
            this.separator1,
            this.menuFind,
            this.menuFindNext,
            this.separator2,
            this.menuPrint,
            this.menuPrintPreview,
            this.separator4,
            this.menuExport});
            this.m_DefaultMenu.Name = "contextMenu";
            resources.ApplyResources(this.m_DefaultMenu, "m_DefaultMenu");
            // 
            // menuCopy
            // 
            resources.ApplyResources(this.menuCopy, "menuCopy");
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            resources.ApplyResources(this.separator1, "separator1");
            // 
            // menuFind
            // 
            resources.ApplyResources(this.menuFind, "menuFind");
            this.menuFind.Name = "menuFind";
            this.menuFind.Click += new System.EventHandler(this.MenuFind_Click);
            // 
            // menuFindNext
            // 
            resources.ApplyResources(this.menuFindNext, "menuFindNext");
            this.menuFindNext.Name = "menuFindNext";
            this.menuFindNext.Click += new System.EventHandler(this.MenuFindNext_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            resources.ApplyResources(this.separator2, "separator2");
            // 
            // menuPrint
            // 
            resources.ApplyResources(this.menuPrint, "menuPrint");
            this.menuPrint.Name = "menuPrint";
            this.menuPrint.Click += new System.EventHandler(this.MenuPrint_Click);
            // 
            // menuPrintPreview
            // 
            resources.ApplyResources(this.menuPrintPreview, "menuPrintPreview");
            this.menuPrintPreview.Name = "menuPrintPreview";
            this.menuPrintPreview.Click += new System.EventHandler(this.MenuPrintPreview_Click);
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            resources.ApplyResources(this.separator4, "separator4");
            // 
            // menuExport
            // 
            this.menuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExportExcel});
            this.menuExport.Name = "menuExport";
            resources.ApplyResources(this.menuExport, "menuExport");
            // 
            // menuExportExcel
            // 
            resources.ApplyResources(this.menuExportExcel, "menuExportExcel");
            this.menuExportExcel.Name = "menuExportExcel";
            this.menuExportExcel.Click += new System.EventHandler(this.MenuExportExcel_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // m_DefaultToolBar
            // 
            this.m_DefaultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_DefaultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopy});
            resources.ApplyResources(this.m_DefaultToolBar, "m_DefaultToolBar");
            this.m_DefaultToolBar.Name = "m_DefaultToolBar";
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_ChronoSplitContainer);
            this.Controls.Add(this.m_DefaultToolBar);
            this.Name = "SMSViewer";
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this.m_ChronoSplitContainer.Panel1.ResumeLayout(false);
            this.m_ChronoSplitContainer.Panel2.ResumeLayout(false);
            this.m_ChronoSplitContainer.ResumeLayout(false);
            this.m_DefaultMenu.ResumeLayout(false);
            this.m_DefaultToolBar.ResumeLayout(false);
            this.m_DefaultToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion


        #region Printing staff
        /// <summary>
        /// Print column widths in page units, computed once per job in Init from the margin width.
        /// </summary>
        private float[] fColumnsWidth;
        /// <summary>
        /// Snapshot of the checked items taken on page one. Later pages read this list, so changing
        /// a check box mid-job does not alter the output.
        /// </summary>
        private IList<SMsDataInfo> PrintItems;
        /// <summary>
        /// Header row built once in Init and redrawn at the top of every page.
        /// </summary>
        private Row TitleRow;
        /// <summary>
        /// A row built but not yet drawn. When it does not fit, it is kept here and drawn first on
        /// the next page.
        /// </summary>
        private Row CurrentRow;
        /// <summary>
        /// 1-based page counter. It is printed in the footer, and a value of 1 is what triggers
        /// Init.
        /// </summary>
        private int iCurrentPage;
        /// <summary>
        /// Index into PrintItems of the next record to draw; it persists across page callbacks.
        /// </summary>
        private int iCurrentEntry;

        #region Printing methods
        private void Print()
        {
            // Both entry points hand the same two handlers to ExtPrint, so print and preview
            // produce identical pages.
            ExtPrint.Print(
                new PrintEventHandler(OnPrintDoc_BeginPrint),
                new PrintPageEventHandler(OnPrintDoc_PrintPage),
                false,
                true );
        }
        private void PrintPreview()
        {
            ExtPrint.PrintPreview(
                new PrintEventHandler( OnPrintDoc_BeginPrint ),
                new PrintPageEventHandler( OnPrintDoc_PrintPage ),
                true );
        }
        /// <summary>
        /// Resets the paging state at the start of every job. Without it, a second job, such as a
        /// print after a preview, would start with iCurrentPage above 1, skip Init and begin at the
        /// old entry index.
        /// </summary>
        private void OnPrintDoc_BeginPrint(object sender,PrintEventArgs e)
        {
            iCurrentPage = 1;
            iCurrentEntry = 0;
            TitleRow = null;
            CurrentRow = null;
        }
        private void OnPrintDoc_PrintPage(object sender,PrintPageEventArgs e)
        {
            // Returning true tells the print document to request another page.
            e.HasMorePages = PrintPage(e.Graphics, e.MarginBounds);
        }
        /// <summary>
        /// Draws one page and returns whether more pages follow. Each page gets the title, the
        /// header row, as many records as fit above Bottom, and a page-number footer. Bottom keeps
        /// a band of TitleHeight plus space free for the footer. For example, with margins from 100
        /// to 1000 and a title height of 20, rows start below 130, Bottom is 970, and the footer is
        /// drawn at 980.
        /// </summary>
        public bool PrintPage(System.Drawing.Graphics graphics, Rectangle _MarginsRect)
        {
            float x = _MarginsRect.Left;
            float y = _MarginsRect.Top;
            float space = 10;

            // Init runs only on the first page. When nothing is checked, it returns false, and the
            // job ends without drawing anything.
            if (iCurrentPage == 1)
                if (!Init(_MarginsRect, graphics, ExPrint.CaptionFont)) return false;

                
            float TitleHeight = BasePrint.DrawPageTitle(AppConfig.Title + " SMS", x, y, _MarginsRect.Width, graphics);
            y += TitleHeight + space;

            float Bottom = _MarginsRect.Bottom - TitleHeight - space;

            y += TitleRow.DrawRow(ExPrint.LinePen, Brushes.Black, new PointF(x,y), graphics);
            float RowsTop = y;
            // Fills the page with records until they run out or the next row would cross Bottom.
            while (iCurrentEntry < PrintItems.Count)
            {
                // A row is built only when none was carried over from the previous page.
                if (CurrentRow == null)
                    CurrentRow = GetPrintRow(PrintItems[iCurrentEntry], graphics, ExPrint.TextFont);

                // A null row, built from a null item, is not drawn, but the entry index still
                // advances past it.
                if (CurrentRow != null)
                {
                    // A row that would cross Bottom is not drawn; CurrentRow and iCurrentEntry are
                    // kept so the next page starts with that same row instead of skipping it. A row
                    // taller than a whole page is drawn at the top of its page, where it is cut off.
                    if (Bottom < y + CurrentRow.RequiredHeight && RowsTop < y)
                    {
                        // End of page
                        BasePrint.DrawPageFooter(Localization.Properties.Resources.g_strPage + " " + iCurrentPage,
                                    x, Bottom + space, _MarginsRect.Width, graphics);
                        // The counter is advanced before returning, so the next callback neither
                        // reruns Init nor repeats this page number.
                        iCurrentPage++;
                        return true;
                    }

                    y += CurrentRow.DrawRow(ExPrint.LinePen, ExPrint.TextBrush, new PointF(x, y), graphics);
                }

                // Moves on only after the row was drawn or skipped. The page-break return above
                // leaves both the index and CurrentRow untouched.
                iCurrentEntry++;
                CurrentRow = null;
            }

            // The last page gets its footer here, and returning false ends the job.
            BasePrint.DrawPageFooter(Localization.Properties.Resources.g_strPage + " " + iCurrentPage,
                                    x, Bottom + space, _MarginsRect.Width, graphics);
            
            return false;
        }
        #endregion
        /// <summary>
        /// Snapshots the checked items and scales the fractions in fColumnsPersent to the margin
        /// width. With a width of 800, the widths are 48, 96, 104, 152, 112, 96, 64, 64 and 64,
        /// which add up to 800. It returns false, and builds no header, when nothing is checked.
        /// </summary>
        private bool Init(Rectangle _MarginsRect,Graphics graphics,Font font)
        {
            // Init printitems collection
            PrintItems = null;
            fColumnsWidth = null;
            PrintItems=CheckedItems;

            if (0 < PrintItems.Count)
            {
                fColumnsWidth = new float[] {
                    _MarginsRect.Width * fColumnsPersent[0],
                    _MarginsRect.Width * fColumnsPersent[1],
                    _MarginsRect.Width * fColumnsPersent[2],
                    _MarginsRect.Width * fColumnsPersent[3],
                    _MarginsRect.Width * fColumnsPersent[4],
                    _MarginsRect.Width * fColumnsPersent[5],
                    _MarginsRect.Width * fColumnsPersent[6],
                    _MarginsRect.Width * fColumnsPersent[7],
                    _MarginsRect.Width * fColumnsPersent[8]
                    };

                TitleRow = GetTitleRow(graphics, font);
                return true;
            }

            return false;
        }
        /// <summary>
        /// The cell order here must match GetPrintRow and the indices of fColumnsWidth, or the
        /// headers will sit over the wrong data.
        /// </summary>
        private Row GetTitleRow(Graphics graphics, Font font)
        {
            Row title = new Row();
            title.Add(new Cell(fColumnsWidth[0], Localization.Properties.Resources.g_strFolder,           ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[1], Localization.Properties.Resources.g_strNumber,           ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[2], Localization.Properties.Resources.g_strName,             ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[3], Localization.Properties.Resources.g_strMessage,          ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[4], Localization.Properties.Resources.g_strDateTime,         ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[5], "SMSC",                                                  ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[6], Localization.Properties.Resources.g_strStatus,           ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[7], Localization.Properties.Resources.g_strStorage,          ExPrint.CaptionFormat, graphics, font));
            title.Add(new Cell(fColumnsWidth[8], Localization.Properties.Resources.g_strType,             ExPrint.CaptionFormat, graphics, font));

            return title;
        }
        /// <summary>
        /// Returns null for a null item or graphics, and PrintPage then skips the entry. The date
        /// is formatted through DTFormat, and folder, status, storage and type use the same
        /// localized texts the grid shows.
        /// </summary>
        private Row GetPrintRow(SMsDataInfo item,Graphics graphics,Font font)
        {
            if (item == null || graphics == null) 
                return null;

            Row row = new Row();
            row.Add(new Cell(fColumnsWidth[0], item.LocFolder,            ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[1], item.Number,               ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[2], item.Name,                 ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[3], item.Message,              ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[4], DTFormat.DTSToString(item.DateTime),         ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[5], item.SMSC,                 ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[6], item.LocStatus,            ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[7], item.LocSource,            ExPrint.CaptionFormat, graphics, font));
            row.Add(new Cell(fColumnsWidth[8], item.LocType,              ExPrint.CaptionFormat, graphics, font));

            return row;
        }
        #endregion


        //BASE OVERRIDES

        #region Private methods

        #region Find
        protected override void OnFindNextClick(object sender, EventArgs e)
        {
            // Requests from any other kind of form are ignored.
            SMSFindForm form = sender as SMSFindForm;
            if (form == null) return;
            
            FindNext(form);
        }
        /// <summary>
        /// Searches forward from the current row, wraps around, and selects the first row that
        /// matches. If the only match is the current row, the second pass reaches it and selects it
        /// again. For example, with five rows, row 3 current and a match only at row 1, the first
        /// pass checks row 4, and the second pass checks rows 0 and 1 and stops at 1.
        /// </summary>
        private void FindNext(SMSFindForm form)
        {
            if (form == null) return;
            int rowCount = _DataGrid.RowCount;
            if (rowCount == 0)
            {
                form.NoMatchingRecordMsg();
                return;
            }

            // A current selection overrides the saved LastSearchIndex, so the search continues
            // from wherever the user last clicked.
            if (_DataGrid.SelectedItems != null && 0 < _DataGrid.SelectedItems.Count)
            {
                int pos = _DataGrid.SelectedItems[0].Position;
                if (pos < _DataGrid.RowCount)
                    LastSearchIndex = pos;
            }

            // First pass: from the row after the start up to the last row.
            for (int index = LastSearchIndex + 1; index < rowCount; index++)
            {
                GridEXRow row = _DataGrid.GetRow(index);
                if (row == null) continue;

                if (IsMatch(((Aggregated<SMsDataInfo>)row.DataRow).Item, form.SData))
                {
                    // The selection is cleared, and the grid's current row moves to the match.
                    // LastSearchIndex records the match as the start of the next search.
                    _DataGrid.SelectedItems.Clear();
                    _DataGrid.Row = row.Position;
                    LastSearchIndex = index;
                    return;
                }
            }

            // Second pass: from the top up to and including the start row, so the whole grid is
            // covered exactly once.
            for (int index = 0; index <= LastSearchIndex && index < rowCount; index++)
            {
                GridEXRow row = _DataGrid.GetRow(index);
                if (row == null) continue;

                if (IsMatch(((Aggregated<SMsDataInfo>)row.DataRow).Item, form.SData))
                {
                    _DataGrid.SelectedItems.Clear();
                    _DataGrid.Row = row.Position;
                    LastSearchIndex = index;
                    return;
                }
            }

            // Reached only when neither pass found a match.
            form.NoMatchingRecordMsg();
        }
        /// <summary>
        /// Every criterion that is filled in must match; empty criteria are ignored. A null record
        /// or null criteria never match.
        /// </summary>
        private bool IsMatch(SMsDataInfo sms, SMSSearchData smsSearch)
        {
            if (sms == null || smsSearch == null)
                return false;

            // The text criterion is tested against the message body only, using the form's
            // match-case and whole-word options.
            if (!string.IsNullOrEmpty(smsSearch.Text))
            {
                if (string.IsNullOrEmpty(sms.Message)
                    || !sms.Message.EqualsTo(smsSearch.Text, smsSearch.TextMatchCase, smsSearch.TextMatchWhole))
                {
                    return false;
                }
            }

            // The phone criterion matches either the sender number or SMSC. A record with an empty
            // Number fails even when its SMSC would match.
            if (!string.IsNullOrEmpty(smsSearch.PhoneNumber))
            {
                if (string.IsNullOrEmpty(sms.Number)
                    || (!sms.Number.EqualsTo(smsSearch.PhoneNumber, false, false) && !sms.SMSC.EqualsTo(smsSearch.PhoneNumber, false, false)))
                {
                    return false;
                }
            }

            // When date search is on, the range is inclusive at both ends.
            if (smsSearch.SearchDate
                && (sms.DateTime >= smsSearch.DateTimeFrom && sms.DateTime <= smsSearch.DateTimeTo) == false)
            {
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// Hides the find form only while this page is not visible.
        /// </summary>
        private void HideFindForm()
        {
            if (!IsVisible && FindForm != null) FindForm.Hide();
        }
        /// <summary>
        /// Find and find-next are enabled only when the page holds at least one record.
        /// </summary>
        private void SetFindMenuItems()
        {
            menuFind.Enabled = menuFindNext.Enabled = (Count > 0);
        }
        #endregion
        /// <summary>
        /// Replaces the grid contents. Any old binding and filters are removed first; errors from
        /// unbinding are ignored. If items is not an IList&lt;SMsDataInfo&gt;, the grid is left
        /// unbound and the detail panel is cleared.
        /// </summary>
        protected override void InternalItemsDeserialize(System.Collections.IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            if (0 < Count)
            {
                try
                {
                    _DataGrid.SetDataBinding(null, String.Empty);
                }
                catch { }
                _DataGrid.RemoveFilters();
            }

            IList<SMsDataInfo> details = items as IList<SMsDataInfo>;
            _MsgViewTextBox.Text = String.Empty;

            if (details != null)
            {
                // Indexes are 1-based, and chkItems holds those same 1-based indexes. CheckAll
                // checks every entry, UncheckAll none, and otherwise only listed indexes are
                // checked. With three items and chkItems {2}, only the second is checked.
                // IsChecked reads index before Index = index++ advances it, so both use the same
                // number.
                int index = 1;
                _DataGrid.SetDataBinding(
                    details.Aggregate(
                        new BindingList<Aggregated<SMsDataInfo>>(),
                        (BindingList<Aggregated<SMsDataInfo>> seed, SMsDataInfo item) =>
                        {
                            seed.Add(new Aggregated<SMsDataInfo>
                            {
                                Item = item,
                                IsChecked = TypeChecked.CheckAll == typeChk || (TypeChecked.UncheckAll != typeChk && chkItems.Contains(index)),
                                Index = index++
                            });
                            return seed;
                        }),
                    String.Empty);

                // Columns are built only on the first binding. DataGrid_FormattingRow, which looks
                // up cells by these column keys, is detached while InitGrid rebuilds the columns.
                if (_DataGrid.RootTable == null)
                {
                    _DataGrid.FormattingRow -= DataGrid_FormattingRow;
                    InitGrid();
                    _DataGrid.FormattingRow += DataGrid_FormattingRow;
                }
            }
        }
        /// <summary>
        /// RetrieveStructure creates the root table, whose generated columns are then replaced by
        /// an explicit set. The column keys are member paths into Aggregated, such as Item.Number,
        /// and they are the keys DataGrid_FormattingRow uses.
        /// </summary>
        private void InitGrid()
        {
            _DataGrid.RetrieveStructure();

            _DataGrid.RootTable.Columns.Clear();
            // Editing is allowed on the table so the check box column can be toggled. The other
            // columns are added with EditType.NoEdit.
            _DataGrid.RootTable.AllowEdit = InheritableBoolean.True;
            GridEXColumn col;

            col = _DataGrid.RootTable.Columns.Add("IsChecked", ColumnType.CheckBox, EditType.CheckBox);
            col.Width = 30;
            col.Caption="";
            col.AllowSize = false;
            col.Selectable = true;
            col.FilterEditType = FilterEditType.NoEdit;

            col = _DataGrid.RootTable.Columns.Add("Index", ColumnType.Text, EditType.NoEdit);
            col.Width = 45;
            col.Caption = Localization.Properties.Resources.g_strIndex;



// First table
            col = _DataGrid.Tables[0].Columns.Add("Item.FolderType", ColumnType.Image, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strFolder;
            col.FilterEditType = FilterEditType.Combo;
            col.CompareTarget = ColumnCompareTarget.Displayed;
            
            col = _DataGrid.Tables[0].Columns.Add("Item.Number", ColumnType.Text, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strNumber;
            col.FilterEditType = FilterEditType.Combo;
            
            col = _DataGrid.Tables[0].Columns.Add("Item.Name", ColumnType.Text, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strName;
            col.FilterEditType = FilterEditType.Combo;

            col = _DataGrid.Tables[0].Columns.Add("Item.Message", ColumnType.Text, EditType.NoEdit);
            // Long messages wrap and show at most three lines in the grid; the full text appears
            // in the detail panel.
            col.MaxLines = 3;
            col.WordWrap = true;
            col.Caption = Localization.Properties.Resources.g_strMessage;
            col.FilterEditType = FilterEditType.Combo;

            col = _DataGrid.Tables[0].Columns.Add("Item.DateTime", ColumnType.Text, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strDateTime;
            col.FilterEditType = FilterEditType.Combo;
            // The date is formatted through IFormattable with a short-date, long-time pattern.
            col.FormatMode = FormatMode.UseIFormattable;
            col.FormatString = DateTimePattern.ShortDateLongTimePattern;

            col = _DataGrid.Tables[0].Columns.Add("Item.SMSC", ColumnType.Text, EditType.NoEdit);
            col.Caption = "SMSC";
            col.FilterEditType = FilterEditType.Combo;

            // Status, storage and type also compare on displayed text, because their cells show
            // the localized strings set during row formatting, not the raw values.
            col = _DataGrid.Tables[0].Columns.Add("Item.StatusType", ColumnType.Text, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strStatus;
            col.FilterEditType = FilterEditType.Combo;
            col.CompareTarget = ColumnCompareTarget.Displayed;

            col = _DataGrid.Tables[0].Columns.Add("Item.SMsSource", ColumnType.Text, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strStorage;
            col.FilterEditType = FilterEditType.Combo;
            col.CompareTarget = ColumnCompareTarget.Displayed;

            col = _DataGrid.Tables[0].Columns.Add("Item.Type", ColumnType.Text, EditType.NoEdit);
            col.Caption = Localization.Properties.Resources.g_strType;
            col.FilterEditType = FilterEditType.Combo;
            col.CompareTarget = ColumnCompareTarget.Displayed;
        }
        /// <summary>
        /// Replaces the raw values with localized text for each data row. It also sets the folder
        /// image index from eIcon, which indexes SMSImageList. Rows that are not Aggregated entries
        /// are left as they are.
        /// </summary>
        private void DataGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            Aggregated<SMsDataInfo> item = e.Row.DataRow as Aggregated<SMsDataInfo>;
            if (item == null)
                return;

            e.Row.Cells["Item.Type"].Text = item.Item.LocType;

            e.Row.Cells["Item.StatusType"].Text = item.Item.LocStatus;

            e.Row.Cells["Item.SMsSource"].Text = item.Item.LocSource;

            e.Row.Cells["Item.FolderType"].Text = item.Item.LocFolder;
            e.Row.Cells["Item.FolderType"].ImageIndex = (int)item.Item.eIcon;
        }
        #endregion #Private methods
    }
}
