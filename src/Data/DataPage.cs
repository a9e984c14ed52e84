/*
 * DataPage is an abstract WinForms page built around a GridEX grid whose row data objects carry a
 * checked flag (IIsChecked) and an index (IIndex). The count, selection and checked-state members
 * all read those row objects. A context menu checks or unchecks the selected rows and then
 * recomputes the toolbar items. Excel and Outlook transfers queue a thread-pool worker, then show
 * a modal wait form; the worker calls the virtual Internal* hooks that subclasses override and
 * calls WaitForm.CloseIt in its finally block. Drag-and-drop serialization reports the checked row
 * indices and classifies them as all, none or some of the rows.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using Localization.Properties;

using ContentManager.Configuration;

using Logger;

using Pages.Base;
using Pages.BaseForms;

using Utilities;
using Utilities.Extensions;

using WinForm;

using Wpf.Other;

#endregion

namespace Pages.Data
{
    #region Abstract class

    /// <summary>
    /// The base class for a page with master data.
    /// </summary>
    public abstract class DataPage : BasePage
    {
        #region Data members

        /// <summary>
        /// Holds the designer components (the context menu is created with it) so Dispose can
        /// release them together.
        /// </summary>
        private IContainer components;
        protected GridEX _DataGrid;
        private ContextMenuStrip _RightClickMenu;
        private ToolStripMenuItem menuCheckSelectedRows;
        private ToolStripMenuItem menuUncheckSelectedRows;
        private SimpleSaveFileDialog _CSvFileDialog;
        private SimpleSaveFileDialog _sfdExcel;
        private OpenFileDialog _ofdExcel;

        #endregion

        #region Properties

        /// <summary>
        /// Number of data rows the grid reports; 0 when the grid has not been created.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_DataGrid == null)
                    return 0;
                return _DataGrid.GetDataRows().Length;
            }
        }

        /// <summary>
        /// Gets the indices of all checked items.
        /// </summary>
        public override IList<int> IndexChecked
        {
            get
            {
                if (_DataGrid == null)
                    return new List<int>();
                // Collects the Index of each row whose data object is checked. Checked rows whose
                // data object does not implement IIndex are left out, so the list can be shorter
                // than CountChecked.
                return _DataGrid.GetDataRows().Aggregate(new List<int>(),
                  (List<int> seed, GridEXRow row) =>
                  {
                      var check = row.DataRow as IIsChecked;
                      if (check.IsChecked)
                      {
                          var index = row.DataRow as IIndex;
                          if (index != null)
                              seed.Add(index.Index);
                      }
                      return seed;
                  }
                );
            }
        }

        /// <summary>
        /// The count of checked items.
        /// </summary>
        public override int CountChecked
        {
            get
            {
                if (_DataGrid == null)
                    return 0;
                // UpdateData and Refresh run before counting so the count reads the checked values
                // the grid has pushed into the row objects, including a checkbox the user has just
                // toggled.
                _DataGrid.UpdateData();
                _DataGrid.Refresh();
                return _DataGrid.GetDataRows().Count(row => ((IIsChecked)row.DataRow).IsChecked);
            }
        }

        /// <summary>
        /// The count of selected items.
        /// </summary>
        public override int CountSelected
        {
            get
            {
                if (_DataGrid == null || _DataGrid.SelectedItems == null || _DataGrid.SelectedItems.Count == 0)
                    return 0;
                // Sorting puts the earliest selected item at index 0. If that item sits at the
                // filter row's position, the whole selection is reported as 0, even when data rows
                // are also selected.
                _DataGrid.SelectedItems.Sort();
                if (_DataGrid.SelectedItems[0].Position == _DataGrid.FilterRow.Position)
                    return 0;
                return _DataGrid.SelectedItems.Count;
            }
        }

        /// <summary>
        /// Gets the text to show in the countPanel.
        /// </summary>
        public override string FormatedTotalEntries
        {
            // For example, a LocalizedName of "Contacts" with 12 data rows gives "Contacts (12)".
            get { return string.Format("{0} ({1})", LocalizedName, Count); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks all the selected items in the GridEX.
        /// </summary>
        /// <param name="check"></param>
        public void CheckSelectedItems(bool check)
        {
            // Nothing to do without a grid or a selection.
            if (_DataGrid == null || _DataGrid.SelectedItems == null || _DataGrid.SelectedItems.Count == 0)
                return;
            foreach (GridEXSelectedItem item in _DataGrid.SelectedItems)
            {
                var row = item.GetRow();
                // Selected items with no row behind them are skipped.
                if (row == null)
                    continue;
                var check1 = row.DataRow as IIsChecked;
                // Rows whose data object does not implement IIsChecked are left unchanged rather
                // than failing.
                if (check1 != null)
                    check1.IsChecked = check;
            }
            // Commits and redraws so the checkboxes show the new state, and so later CountChecked
            // or IndexChecked calls see it.
            _DataGrid.UpdateData();
            _DataGrid.Refresh();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only for designer compatibility.
        /// </summary>
        private DataPage()
        {
            // Builds the grid, the context menu and the event wiring shared by every constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Contructor of descendant pages.
        /// </summary>
        /// <param name="type"></param>
        public DataPage(GlobalTypes.eType type)
            : base(type)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Contructor of descendant pages.
        /// </summary>
        public DataPage(GlobalTypes.eType type, BaseFindForm baseFindForm)
            : base(type, baseFindForm)
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        private void Page_Load(object sender, EventArgs e)
        {
            // Toolbar items are only adjusted when the page is actually visible.
            if (IsVisible)
                InternalModifyToolStripItems();
        }

        #endregion

        #region Excel

        /// <summary>
        /// Process each row on the active sheet exporting to Excel.
        /// </summary>
        /// <param name="worksheet">The active sheet in the Book</param>
        /// <param name="_ExportType">The type to be exported.</param>
        /// <returns></returns>
        public virtual bool InternalExportExcel(Microsoft.Office.Interop.Excel.Worksheet worksheet, ExportType _ExportType)
        {
            // By default nothing is written and false is returned; the worker callback ignores
            // this result.
            return false;
        }

        /// <summary>
        /// Process each row on the active sheet of the opened workbook.
        /// </summary>
        /// <param name="worksheet"></param>
        public virtual void InternalImportExcel(Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
        }

        /// <summary>
        /// Exports data to or imports data from an Excel file.
        /// </summary>
        /// <param name="bExport">True to export, false to import.</param>
        protected virtual bool ExportImportExcel(bool bExport)
        {
            // Returns false when Excel is missing. A cancelled dialog returns true, so false
            // signals that the transfer could not start, not that the user cancelled.
            if (!ExcelInstalled)
                return false;

            // Choose the mode.
            DialogResult result = (bExport ? SFD_EXCEL.ShowDialog() : OFD_EXCEL.ShowDialog());
            if (result != System.Windows.Forms.DialogResult.OK)
                return true;

            try
            {
                using (WinForm.WaitForm _WaitForm = new WinForm.WaitForm())
                {
                    _WaitForm.Message = string.Format(bExport ? Resources.g_strExportTo : Resources.g_strImportFrom, "Excel");
                    // The wait form is owned by the first open form, or has no owner when none is
                    // open.
                    _WaitForm.Owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                    // The work is queued before ShowDialog because ShowDialog blocks this thread
                    // until the wait form is closed. The culture is built from the UILanguage
                    // setting so the worker uses the same UI language for its resources; an
                    // invalid culture name throws here and is handled by the catch below.
                    ThreadPool.QueueUserWorkItem(
                      new WaitCallback(ExportImportExcel_WaitCallback),
                      new ExcelThreadData<string>(
                        bExport,
                        bExport ? SFD_EXCEL.FileName : OFD_EXCEL.FileName,
                        ExportType.ExportAll,
                        this,
                        CultureInfo.CreateSpecificCulture(ContentManager.Configuration.Properties.Settings.Default.UILanguage)));
                    _WaitForm.ShowDialog();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Only failures on the UI thread reach this point (queuing, culture creation, the
                // wait form). Exceptions thrown inside the worker are logged and reported by the
                // callback itself.
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                IEFailed(bExport);
                return false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It is static, so it reaches the page only through the
        /// thread data.
        /// </summary>
        private static void ExportImportExcel_WaitCallback(object threadData)
        {
            var _ThreadData = threadData as ExcelThreadData<string>;
            if (_ThreadData == null)
                return;
            try
            {
                // Pool threads are reused and a thread's Name can be set only once in .NET, so the
                // name is assigned only when the thread has none yet.
                if (Thread.CurrentThread.Name == null)
                    Thread.CurrentThread.Name = (_ThreadData.Export ? "Excel Export Thread" : "Excel Import Thread");
                if (_ThreadData.CultInfo != null)
                    Thread.CurrentThread.CurrentUICulture = _ThreadData.CultInfo;
                // The right-to-left flag for the Excel wrapper comes from the requested culture's
                // TextInfo.
                using (ExcelAppClassWrapper _ExcelApplicationClass = new ExcelAppClassWrapper(true, _ThreadData.CultInfo.TextInfo.IsRightToLeft))
                {
                    // Export starts a new workbook; import opens the file the user picked. In both
                    // cases Data holds that file path.
                    var _Workbook = _ThreadData.Export ? _ExcelApplicationClass.AddWorkbook() : _ExcelApplicationClass.OpenWorkbook(new FileInfo(_ThreadData.Data.ToString()));
                    if (_ThreadData.Export)
                    {
                        // Excel interop collections are 1-based, so Sheets[1] is the first
                        // worksheet.
                        _ThreadData.DataPage.InternalExportExcel(_Workbook.Sheets[1], ExportType.ExportAll);
                        // The workbook is saved to the chosen path only after the page has filled
                        // the sheet.
                        _ExcelApplicationClass.SaveWorkbook(new FileInfo(_ThreadData.Data.ToString()));
                    }
                    else
                        _ThreadData.DataPage.InternalImportExcel(_Workbook.Sheets[1]);
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                // Reports the failure with the message that matches the direction of the transfer.
                IEFailed(_ThreadData.Export);
            }
            finally
            {
                // Runs on success, failure or an early return, so the modal wait form opened by
                // ExportImportExcel is closed in every case.
                WinForm.WaitForm.CloseIt();
            }
        }

        /// <summary>
        /// Shows the message that the export or import failed.
        /// </summary>
        /// <param name="_bExport">True if the export failed, false if the import failed.</param>
        public static void IEFailed(bool _bExport)
        {
            // The Hand icon shows the standard error symbol next to the failure message.
            MessageBox.Show(_bExport ? Resources.g_strExportFailed : Resources.g_strImportFailed, AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        #endregion

        #region Outlook

        /// <summary>
        /// Process the DefaultFolder iterating the data on the page importing into Outlook.
        /// </summary>
        /// <param name="_ContactsFolder">The default Outlook folder to store the data.</param>
        public virtual void InternalImportOutlook(Microsoft.Office.Interop.Outlook.MAPIFolder _ContactsFolder)
        {
        }

        /// <summary>
        /// Process the DefaultFolder iterating the data on the page exporting to Outlook.
        /// </summary>
        /// <param name="_ContactsFolder">The default Outlook folder to get the data.</param>
        public virtual void InternalExportOutlook(Microsoft.Office.Interop.Outlook.MAPIFolder _ContactsFolder)
        {
        }

        /// <summary>
        /// Import/Export data from the current <c>DataPage</c> to the Default Outlook folder.
        /// </summary>
        protected bool ExportImportOutlook(bool export)
        {
            // Follows the same pattern as ExportImportExcel, but there is no installation check
            // and no file dialog, because the target is Outlook's default contacts folder.
            try
            {
                using (WinForm.WaitForm _WaitForm = new WinForm.WaitForm())
                {
                    _WaitForm.Message = string.Format(export ? Resources.g_strExportTo : Resources.g_strImportFrom, "Outlook");
                    _WaitForm.Owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                    ThreadPool.QueueUserWorkItem(
                      new WaitCallback(ExportImportOutlook_WaitCallback),
                      new OutlookThreadData<DataPage>(
                        export,
                        this,
                        CultureInfo.CreateSpecificCulture(ContentManager.Configuration.Properties.Settings.Default.UILanguage)));
                    _WaitForm.ShowDialog();
                }
                return true;
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                IEFailed(export);
                return false;
            }
        }

        /// <summary>
        /// Unlike the Excel callback, this is an instance method, yet it works on the page carried
        /// in the thread data rather than on this.
        /// </summary>
        private void ExportImportOutlook_WaitCallback(object threadData)
        {
            var _ThreadData = threadData as OutlookThreadData<DataPage>;
            if (_ThreadData == null)
                return;
            try
            {
                // The culture is applied before the thread is named, so any resources loaded
                // afterwards use the UI language.
                if (_ThreadData.CultInfo != null)
                    Thread.CurrentThread.CurrentUICulture = _ThreadData.CultInfo;

                if (Thread.CurrentThread.Name == null)
                    Thread.CurrentThread.Name = (_ThreadData.Export ? "Outlook Export Thread" : "Outlook Import Thread");
                using (OutlookAppClassWrapper _OutlookCOMReference = new OutlookAppClassWrapper())
                {
                    var _DefaultFolder = _OutlookCOMReference.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
                    // Without a contacts folder the worker returns without a message; the finally
                    // block still closes the wait form.
                    if (_DefaultFolder == null)
                        return;
                    var _Data = _ThreadData.Data;
                    // The direction flag picks which virtual hook of the page receives the folder.
                    if (_ThreadData.Export)
                        _Data.InternalExportOutlook(_DefaultFolder);
                    else
                        _Data.InternalImportOutlook(_DefaultFolder);
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                IEFailed(_ThreadData.Export);
            }
            finally
            {
                // Closes the wait form whether the Outlook work succeeds, fails or returns early.
                WinForm.WaitForm.CloseIt();
            }
        }

        #endregion

        #region Right Click Menu

        /// <summary>
        /// event handler to cancel the right click menu.
        /// </summary>
        private void MenuRightClick_Opening(object sender, CancelEventArgs e)
        {
            // Suppresses the context menu entirely when the grid has no rows to check or uncheck.
            e.Cancel = (Count <= 0);
        }

        /// <summary>
        /// event handler for the right click menu <c>menuCheckSelectedRows</c>.
        /// </summary>
        private void MenuCheckSelectedRows_Click(object sender, EventArgs e)
        {
            // After the check states change, the toolbar items are recomputed so they can reflect
            // the new selection.
            CheckSelectedItems(true);
            InternalModifyToolStripItems();
        }

        /// <summary>
        /// event handler for the right click menu <c>menuUncheckSelectedRows</c>.
        /// </summary>
        private void MenuUncheckSelectedRows_Click(object sender, EventArgs e)
        {
            // Same as the check handler, but clears the flag on the selected rows.
            CheckSelectedItems(false);
            InternalModifyToolStripItems();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only during explicit disposal, then lets the base
            // class finish.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataPage));
            _DataGrid = new GridEX();
            _RightClickMenu = new ContextMenuStrip(components);
            menuCheckSelectedRows = new ToolStripMenuItem();
            menuUncheckSelectedRows = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(_DataGrid)).BeginInit();
            _RightClickMenu.SuspendLayout();
            SuspendLayout();
            // 
            // _DataGrid
            // 
            this._DataGrid.AcceptsEscape = false;
            this._DataGrid.AllowDelete = InheritableBoolean.True;
            this._DataGrid.AllowDrop = true;
            this._DataGrid.AutoScroll = true;
            this._DataGrid.CellToolTip = CellToolTip.Record;
            this._DataGrid.ContextMenuStrip = _RightClickMenu;
            resources.ApplyResources(this._DataGrid, "_DataGrid");
            this._DataGrid.DefaultFilterRowComparison = FilterConditionOperator.Equal;
            this._DataGrid.DragDrop += new DragEventHandler(this.Page_DragDrop);
            this._DataGrid.DragEnter += new DragEventHandler(this.Page_DragEnter);
            this._DataGrid.EnterKeyBehavior = EnterKeyBehavior.None;
            this._DataGrid.FilterMode = FilterMode.Automatic;
            this._DataGrid.FilterRowUpdateMode = FilterRowUpdateMode.WhenValueChanges;
            this._DataGrid.FocusStyle = FocusStyle.Solid;
            this._DataGrid.GridLineStyle = GridLineStyle.Dotted;
            this._DataGrid.GroupByBoxVisible = false;
            this._DataGrid.HideSelection = HideSelection.HighlightInactive;
            this._DataGrid.BuiltInTexts[GridEXBuiltInText.FilterRow_FilterBy] = Resources.g_strFilterBy;
            this._DataGrid.Name = "_DataGrid";
            this._DataGrid.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this._DataGrid.UseCompatibleTextRendering = true;
            // 
            // _RightClickMenu
            // 
            this._RightClickMenu.Items.AddRange(new ToolStripItem[] {
            this.menuCheckSelectedRows,
            this.menuUncheckSelectedRows});
            this._RightClickMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this._RightClickMenu, "_RightClickMenu");
            this._RightClickMenu.Opening += new CancelEventHandler(this.MenuRightClick_Opening);
            // 
            // menuCheckSelectedRows
            // 
            this.menuCheckSelectedRows.Name = "menuCheckSelectedRows";
            resources.ApplyResources(this.menuCheckSelectedRows, "menuCheckSelectedRows");
            this.menuCheckSelectedRows.Click += new EventHandler(this.MenuCheckSelectedRows_Click);
            // 
            // menuUncheckSelectedRows
            // 
            this.menuUncheckSelectedRows.Name = "menuUncheckSelectedRows";
            resources.ApplyResources(this.menuUncheckSelectedRows, "menuUncheckSelectedRows");
            this.menuUncheckSelectedRows.Click += new EventHandler(this.MenuUncheckSelectedRows_Click);
            // 
            // DataPage
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._DataGrid);
            this.Name = "DataPage";
            this.Load += new EventHandler(this.Page_Load);
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this._RightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Drag & drop

        /// <summary>
        /// Serialize all the actual data of the page through a <c>DataPacket</c>.
        /// </summary>
        /// <param name="cnvItems"></param>
        /// <param name="chkItems"></param>
        /// <param name="typeChk"></param>
        /// <returns></returns>
        protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
        {
            // C# requires out parameters to be assigned before any return, so defaults are set
            // first; the early return below then yields empty lists and UncheckAll.
            chkItems = new List<int>();
            cnvItems = new List<object>();
            typeChk = TypeChecked.UncheckAll;

            // Returns false when there is no grid or no row collection to serialize.
            if (_DataGrid == null || _DataGrid.GetDataRows() == null)
                return false;
            CheckSerialize(out chkItems);
            // Equality with Count is tested first, so an empty grid (0 rows, 0 checked) gives
            // CheckAll. Example: 5 rows with 5 checked gives CheckAll, 0 checked gives UncheckAll,
            // and 2 checked gives CheckGiven.
            typeChk = (Count == chkItems.Count ? TypeChecked.CheckAll : (chkItems.Count == 0 ? TypeChecked.UncheckAll : TypeChecked.CheckGiven));
            return true;
        }

        /// <summary>
        /// Uses direct casts, so every row's data object must implement both IIsChecked and IIndex;
        /// otherwise an InvalidCastException is thrown during serialization.
        /// </summary>
        private void CheckSerialize(out IList<int> chkItems)
        {
            // Extract the checked items.
            chkItems = _DataGrid.GetDataRows().Aggregate(new List<int>(),
                   (List<int> seed, GridEXRow item) =>
                   {
                       if (((IIsChecked)item.DataRow).IsChecked)
                           seed.Add(((IIndex)item.DataRow).Index);
                       return seed;
                   }
                 );
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance of the save file dialog to export to csv.
        /// </summary>
        public SimpleSaveFileDialog CSvFileDialog
        {
            get
            {
                // One dialog is created on first access and then reused for this page.
                if (_CSvFileDialog == null)
                {
                    _CSvFileDialog = new SimpleSaveFileDialog
                    {
                        Title = Resources.g_strExportFileTo,
                        Filter = Resources.g_strCSVFilter,
                        MsgBoxMessage = Resources.g_strFileAcessDenied,
                        MsgBoxTitle = AppConfig.Title
                    };
                }
                return _CSvFileDialog;
            }
        }

        /// <summary>
        /// Gets the instance of the save file dialog to export to excel.
        /// </summary>
        public SimpleSaveFileDialog SFD_EXCEL
        {
            get
            {
                // Created once and reused, because ExportImportExcel reads FileName from this same
                // instance after ShowDialog returns.
                if (_sfdExcel == null)
                {
                    _sfdExcel = new SimpleSaveFileDialog
                    {
                        Title = Resources.g_strExportFileTo,
                        Filter = ExExcel.ExcelFilter,
                        MsgBoxMessage = Resources.g_strFileAcessDenied,
                        MsgBoxTitle = AppConfig.Title
                    };
                }
                return _sfdExcel;
            }
        }

        /// <summary>
        /// Gets the instance of the open file dialog to import from excel.
        /// </summary>
        public OpenFileDialog OFD_EXCEL
        {
            get
            {
                if (_ofdExcel == null)
                {
                    // CheckFileExists makes the dialog accept only an existing file, so the import
                    // worker is always given a real path to open.
                    _ofdExcel = new OpenFileDialog
                    {
                        Title = Resources.g_strImportFromFile,
                        Filter = ExExcel.ExcelFilter,
                        RestoreDirectory = true,
                        CheckFileExists = true,
                        AddExtension = true
                    };
                }
                return _ofdExcel;
            }
        }

        #endregion
    }

    #endregion
}
