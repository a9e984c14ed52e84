/*
 * Shows a list of media files in a WPF MediaCtrl hosted inside a WinForms ElementHost, with a
 * toolbar and a context menu for copy, paste, delete and switching between details and thumbnails
 * views. The base page loads and saves the list through InternalItemsDeserialize and
 * InternalItemsSerialize. Each file is wrapped in an Aggregated item that carries a 1-based Index,
 * a check flag and a selection flag. Check and selection changes re-run
 * InternalModifyToolStripItems, which enables or disables the edit commands. Deleting removes the
 * selected items, deletes their files when they sit in the type's designated directory, renumbers
 * the remaining items and flags the page for serialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Drawing;
using ContentManager.Configuration.GlobalTypes;
using ContentManager.Configuration;

namespace Pages.Media
{
    public class MediaPage
        : Base.BasePage
    {
        protected MediaCtrl.MediaControl.MediaCtrl MediaCtrl { get; set; }
        /// <summary>
        /// Derived pages can override this to start in another view; SetDefaultView applies it in
        /// the constructor.
        /// </summary>
        protected virtual MediaCtrl.MediaControl.ViewMode DefaultView
        {
            get { return global::MediaCtrl.MediaControl.ViewMode.Details; }
        }
        protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            // Clearing first means that if the new list is empty or of another type, the control
            // is left with no source, and Count reports 0.
            if (MediaCtrl.ItemsSource != null) MediaCtrl.ItemsSource = null;
            // Captured by the lambda and post-incremented for each file, so items are numbered 1,
            // 2, 3 in list order.
            int index = 1;
            var mediaFiles = items as IList<Parser.Media.MediaFile>;
            if (mediaFiles != null && 0 < mediaFiles.Count)
            {
                MediaCtrl.ItemsSource = mediaFiles.Aggregate(new System.Collections.ObjectModel.ObservableCollection<Wpf.Other.Aggregated<Parser.Media.MediaFile>>(),
                                                            (seed, item) =>
                                                            {
                                                                seed.Add(new Wpf.Other.Aggregated<Parser.Media.MediaFile>()
                                                                {
                                                                    Item = item,
                                                                    IsChecked = TypeChecked.CheckAll == typeChk ||
                                                                                (TypeChecked.UncheckAll != typeChk &&
                                                                                 chkItems.Contains(index)),
                                                                    Index = index++
                                                                });
                                                                return seed;
                                                            });
                // Selects the first item so the copy and delete commands have a selection right
                // after loading.
                MediaCtrl.ItemsSource[0].IsSelected = true;
            }
        }
        /// <summary>
        /// Always reports CheckAll with an empty check list. It returns false only when no source
        /// exists; a read-only pack, forensic mode or an inaccessible page yields true with an
        /// empty file list.
        /// </summary>
        protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
        {
            chkItems = new List<int>();
            typeChk = TypeChecked.CheckAll;
            cnvItems = new List<Parser.Media.MediaFile>();
            if (null == MediaCtrl.ItemsSource) return false;
            if ((!PackIsReadOnly) && (!ForensicMode) && PageAccessible)
            {
                foreach (var item in MediaCtrl.ItemsSource)
                {
                    cnvItems.Add(item.Item);
                }
            }
            return true;
        }
        private void CheckSerialize(out IList<int> chkItems)
        {
            // Collects the Index of each checked item in list order.
            chkItems = MediaCtrl.ItemsSource.Aggregate(new List<int>(),
                                                       (seed, item) =>
                                                       {
                                                           if (item.IsChecked) seed.Add(item.Index);
                                                           return seed;
                                                       });
        }
        // Вызов данного метода для сериализации коллекции удаленых объектов
        private void DeletedItemsSerialize(IList<Parser.Media.MediaFile> delItems)
        {
            var typeDir = DirectoriesManager.DirManager.GetDesigDir(TypeId);
            if ((null != typeDir) && typeDir.Exists)
            {
                foreach (var file in delItems)
                {
                    // Only files directly in the type's designated directory are deleted, compared
                    // case-insensitively; files elsewhere or in subdirectories stay on disk.
                    if (file.Fi.Exists && file.Fi.DirectoryName.Equals(typeDir.FullName, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            file.Fi.Delete();
                        }
                        catch { }
                    }
                }
            }
        }
        protected MediaPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitControl must follow InitializeComponent because it assigns ElHost.Child, and
        /// SetDefaultView needs both MediaCtrl and btnView to exist.
        /// </summary>
        public MediaPage(eType _eType)
            : base(_eType)
        {
            InitializeComponent();
            InitControl();
            SetDefaultView();
        }
        private void MediaCtrl_CheckedChanged(object sender, RoutedEventArgs e)
        {
            InternalModifyToolStripItems();
        }
        private void MediaCtrl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            InternalModifyToolStripItems();
        }
        /// <summary>
        /// The Delete key checks the forensic setting and the read-only pack, as the delete
        /// buttons do. Ctrl+C copies the selection.
        /// </summary>
        private void MediaCtrl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Delete key uses the same forensic and read-only conditions that disable the
            // delete buttons.
            if (ChangesInDataAllowed && !PackIsReadOnly && e.Key == Key.Delete) MenuDelete_Click(this, EventArgs.Empty);
            // Ctrl is tested on key up, so Ctrl+C copies only while Ctrl is still held.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.C) MenuCopy_Click(this, EventArgs.Empty);
            }
        }
        private void MenuView_DropDownItemClicked(object sender,
            System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            ChangeView(e.ClickedItem);
        }
        private void MenuCopy_Click(object sender, EventArgs e)
        {
            if (MediaCtrl.ItemsSource != null && 0 < MediaCtrl.ItemsSource.Count)
            {
                System.Windows.Forms.Clipboard.Clear();
                // Collects the full path of each selected item. If nothing is selected, an empty
                // file-drop list is placed on the clipboard after it is cleared.
                var filesToCopy = MediaCtrl.ItemsSource.Aggregate(new List<string>(),
                                                                  (coll, item) =>
                                                                      {
                                                                          if (item.IsSelected) coll.Add(item.Item.FullName); return coll;
                                                                      });
                var dataObject = new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, filesToCopy.ToArray());
                // Passing true keeps the data on the clipboard after the application exits.
                System.Windows.Forms.Clipboard.SetDataObject(dataObject, true);
            }
        }
        private void MenuPaste_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.IDataObject dataObject = System.Windows.Forms.Clipboard.GetDataObject();
            // Only file-drop data is accepted; the path array is handed to the same Page_DragDrop
            // used for drag and drop.
            if (dataObject.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop, true))
            {
                Page_DragDrop((string[])(dataObject.GetData(System.Windows.Forms.DataFormats.FileDrop, true)));
            }
        }
        private void MenuDelete_Click(object sender, EventArgs e)
        {
            var deletedItems = new List<Parser.Media.MediaFile>();

            try
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if (MediaCtrl.ItemsSource != null && 0 < MediaCtrl.ItemsSource.Count)
                {
                    // Walks backwards so that RemoveAt does not shift the positions of items not
                    // yet visited.
                    for (int i = MediaCtrl.ItemsSource.Count - 1; 0 <= i; i--)
                    {
                        try
                        {
                            if (MediaCtrl.ItemsSource[i].IsSelected)
                            {
                                deletedItems.Add(MediaCtrl.ItemsSource[i].Item);
                                MediaCtrl.ItemsSource.RemoveAt(i);
                            }
                        }
                        catch { }
                    }
                }
            }
            finally
            {
                Cursor = System.Windows.Forms.Cursors.Default;
            }

            if (0 < deletedItems.Count)
            {
                DeletedItemsSerialize(deletedItems);
                int index = 1;
                // Closes the gaps left by deletion while keeping the order: indexes 1,2,3,4 with
                // item 2 deleted become 1,2,3.
                foreach (var item in MediaCtrl.ItemsSource.OrderBy(item => item.Index)) { item.Index = index++; }
                SerializationRequired = true;
                Page_EntriesNumChanged();
            }
        }
        private void Page_Load(object sender, EventArgs e)
        {
            if (IsVisible) InternalModifyToolStripItems();
        }
        private void InitControl()
        {
            MediaCtrl = new MediaCtrl.MediaControl.MediaCtrl();
            MediaCtrl.Type = TypeId;
            // Dropping onto the control is allowed only outside forensic mode.
            MediaCtrl.AllowDrop = ChangesInDataAllowed;
            MediaCtrl.Drop += Page_DragDrop;
            MediaCtrl.KeyUp += MediaCtrl_KeyUp;
            MediaCtrl.DragEnter += Page_DragEnter;
            MediaCtrl.CheckedChanged += MediaCtrl_CheckedChanged;
            MediaCtrl.SelectionChanged += MediaCtrl_SelectionChanged;
            // Exceptions raised on the WPF control's dispatcher are logged and marked handled
            // instead of reaching the application.
            MediaCtrl.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            ElHost.Child = MediaCtrl;
        }
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.EventLogger.WriteEntry(AppConfig.Title,
                string.Format("Message:{0}{1}{0}StackTrace:{0}{2}", Environment.NewLine, e.Exception.Message, e.Exception.StackTrace));
            // Marking the exception as handled keeps the dispatcher running after the error is
            // logged.
            e.Handled = true;
        }
        protected override void InternalModifyToolStripItems()
        {
            // Copy needs at least one selected item.
            var _enabled = CountSelected > 0;
            menuCopy.Enabled = btnCopy.Enabled = _enabled;
            // Delete also needs a selection, and is off for a read-only pack or in forensic mode.
            btnDelete.Enabled = menuDelete.Enabled = PackIsReadOnly || ForensicMode ? false : _enabled;
            // Paste depends only on the pack being writable, not on the selection.
            btnPaste.Enabled = menuPaste.Enabled = !PackIsReadOnly;
        }
        protected override bool IsEditMenuItem(ToolStripItem item)
        {
            // Delete and paste are the context-menu items that change data; copy and view
            // switching are not reported as edits.
            if (ReferenceEquals(item, menuDelete) ||
                ReferenceEquals(item, menuPaste))
                return true;
            return false;
        }
        protected override ContextMenuStrip DefaultMenu { get { return m_DefaultMenu; } }
        protected override bool IsEditToolBarItem(ToolStripItem item)
        {
            if (ReferenceEquals(item, btnDelete) ||
                ReferenceEquals(item, btnPaste))
                return true;
            return false;
        }
        protected override ToolStrip DefaultToolBar { get { return m_DefaultToolBar; } }
        protected bool ChangesInDataAllowed
        {
            // Read straight from the global settings rather than the base page's ForensicMode
            // property.
            get { return (!ContentManager.Configuration.Properties.Settings.Default.ForensicMode); }
        }
        private void SetDefaultView()
        {
            MediaCtrl.ViewMode = this.DefaultView;
            if (btnView == null && btnView.DropDownItems == null) return;
            // Finds the toolbar view item whose Tag parses to DefaultView and applies it through
            // ChangeView, which also syncs the menu checks.
            for (int i = 0; i < btnView.DropDownItems.Count; i++)
            {
                var tag = (string)((ToolStripMenuItem)btnView.DropDownItems[i]).Tag;
                if (DefaultView == this.StringToViewStyle(tag))
                {
                    ChangeView(btnView.DropDownItems[i]);
                    break;
                }
            }
        }
        private MediaCtrl.MediaControl.ViewMode StringToViewStyle(string _Value)
        {
            int _Val;
            // Tags "0" and "1" from InitializeComponent map to view modes by their numeric enum
            // value; a non-numeric tag falls back to Details.
            if (Int32.TryParse(_Value, out _Val))
                return (MediaCtrl.MediaControl.ViewMode)_Val;
            return global::MediaCtrl.MediaControl.ViewMode.Details;
        }
        private void ChangeView(ToolStripItem _ClickedItem)
        {
            if (null != btnView && null != btnView.DropDownItems)
            {
                foreach (ToolStripMenuItem menuItem in btnView.DropDownItems)
                {
                    // Tag is typed object here, so == compares references rather than string
                    // contents.
                    menuItem.Checked = _ClickedItem.Tag == menuItem.Tag;
                }
            }
            if (null != menuView && null != menuView.DropDownItems)
            {
                foreach (ToolStripMenuItem mItem in menuView.DropDownItems)
                {
                    mItem.Checked = _ClickedItem.Tag == mItem.Tag;
                }
            }
            // The control's view is set from the clicked item's tag even when neither menu holds a
            // matching item.
            MediaCtrl.ViewMode = StringToViewStyle((string)_ClickedItem.Tag);
        }
        public override int Count
        {
            get
            {
                return (null == MediaCtrl.ItemsSource) ? 0 : MediaCtrl.ItemsSource.Count;
            }
        }
        public override int CountSelected
        {
            get
            {
                return (null == MediaCtrl.ItemsSource) ? 0 : MediaCtrl.ItemsSource.Count((item) => { return item.IsSelected; });
            }
        }
        public override int CountChecked
        {
            get
            {
                return (null == MediaCtrl.ItemsSource) ? 0 : MediaCtrl.ItemsSource.Count((item) => { return item.IsChecked; });
            }
        }
        public override IList<int> IndexChecked
        {
            get
            {
                // Returns the 1-based Index values of checked items, in list order, or an empty
                // list when no source exists.
                return (null == MediaCtrl.ItemsSource) ? new List<int>() : MediaCtrl.ItemsSource.Aggregate(new List<int>(), (lst, item) => { if (item.IsChecked) lst.Add(item.Index); return lst; });
            }
        }
        public override string FormatedTotalEntries
        {
            get
            {
                // For example, a page named Photos holding 5 items shows "Photos (5)".
                return (string.Format("{0} ({1})", LocalizedName, Count));
            }
        }
        #region Implementation
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unsubscribes the logger from the dispatcher so the control's dispatcher no longer
            // references this page.
            if (disposing && (MediaCtrl != null))
                MediaCtrl.Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the context menu and the element host. The view items carry Tags "0"
        /// and "1", which StringToViewStyle turns into view modes, and the details items start
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPage));
            this.btnPaste = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.m_DefaultToolBar = new System.Windows.Forms.ToolStrip();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnView = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbarDetailsView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarThumbnailsView = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DefaultMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDetailsView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuThumbnailsView = new System.Windows.Forms.ToolStripMenuItem();
            this.ElHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_DefaultToolBar.SuspendLayout();
            this.m_DefaultMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPaste
            // 
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Click += new System.EventHandler(this.MenuPaste_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // m_DefaultToolBar
            // 
            resources.ApplyResources(this.m_DefaultToolBar, "m_DefaultToolBar");
            this.m_DefaultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_DefaultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopy,
            this.btnPaste,
            this.btnDelete,
            this.btnView});
            this.m_DefaultToolBar.Name = "m_DefaultToolBar";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.MenuDelete_Click);
            // 
            // btnView
            // 
            this.btnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarDetailsView,
            this.toolbarThumbnailsView});
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MenuView_DropDownItemClicked);
            // 
            // toolbarDetailsView
            // 
            this.toolbarDetailsView.Checked = true;
            this.toolbarDetailsView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolbarDetailsView.Name = "toolbarDetailsView";
            resources.ApplyResources(this.toolbarDetailsView, "toolbarDetailsView");
            this.toolbarDetailsView.Tag = "0";
            // 
            // toolbarThumbnailsView
            // 
            this.toolbarThumbnailsView.Name = "toolbarThumbnailsView";
            resources.ApplyResources(this.toolbarThumbnailsView, "toolbarThumbnailsView");
            this.toolbarThumbnailsView.Tag = "1";
            // 
            // m_DefaultMenu
            // 
            this.m_DefaultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopy,
            this.menuPaste,
            this.menuDelete,
            this.separator1,
            this.menuFind,
            this.menuFindNext,
            this.separator2,
            this.menuView});
            this.m_DefaultMenu.Name = "contextMenu";
            resources.ApplyResources(this.m_DefaultMenu, "m_DefaultMenu");
            // 
            // menuCopy
            // 
            resources.ApplyResources(this.menuCopy, "menuCopy");
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // menuPaste
            // 
            resources.ApplyResources(this.menuPaste, "menuPaste");
            this.menuPaste.Name = "menuPaste";
            this.menuPaste.Click += new System.EventHandler(this.MenuPaste_Click);
            // 
            // menuDelete
            // 
            resources.ApplyResources(this.menuDelete, "menuDelete");
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Click += new System.EventHandler(this.MenuDelete_Click);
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
            // 
            // menuFindNext
            // 
            resources.ApplyResources(this.menuFindNext, "menuFindNext");
            this.menuFindNext.Name = "menuFindNext";
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            resources.ApplyResources(this.separator2, "separator2");
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDetailsView,
            this.menuThumbnailsView});
            this.menuView.Name = "menuView";
            resources.ApplyResources(this.menuView, "menuView");
            this.menuView.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MenuView_DropDownItemClicked);
            // 
            // menuDetailsView
            // 
            this.menuDetailsView.Checked = true;
            this.menuDetailsView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuDetailsView.Name = "menuDetailsView";
            resources.ApplyResources(this.menuDetailsView, "menuDetailsView");
            this.menuDetailsView.Tag = "0";
            // 
            // menuThumbnailsView
            // 
            this.menuThumbnailsView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuThumbnailsView.Name = "menuThumbnailsView";
            resources.ApplyResources(this.menuThumbnailsView, "menuThumbnailsView");
            this.menuThumbnailsView.Tag = "1";
            // 
            // ElHost
            // 
            resources.ApplyResources(this.ElHost, "ElHost");
            this.ElHost.Name = "ElHost";
            this.ElHost.Child = null;
            // 
            // MediaPage
            // 
            this.Load += new System.EventHandler(this.Page_Load);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ElHost);
            this.Controls.Add(this.m_DefaultToolBar);
            this.Name = "MediaPage";
            this.m_DefaultToolBar.ResumeLayout(false);
            this.m_DefaultToolBar.PerformLayout();
            this.m_DefaultMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripButton btnPaste;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStrip m_DefaultToolBar;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripDropDownButton btnView;
        /// <summary>
        /// Exposed to the base page through DefaultMenu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip m_DefaultMenu;
        private System.Windows.Forms.ToolStripMenuItem menuCopy;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.ToolStripMenuItem menuFind;
        private System.Windows.Forms.ToolStripMenuItem menuFindNext;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripMenuItem menuPaste;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuThumbnailsView;
        private System.Windows.Forms.ToolStripMenuItem menuDetailsView;
        private System.Windows.Forms.ToolStripMenuItem toolbarDetailsView;
        private System.Windows.Forms.ToolStripMenuItem toolbarThumbnailsView;
        /// <summary>
        /// Hosts the WPF media control; its Child is assigned in InitControl.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost ElHost;
        #endregion Implementation
    }
}
