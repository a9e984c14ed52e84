/*
 * Hosts a WPF ContextCtrl inside a WinForms ElementHost and shows a list of MMsDataInfo items,
 * each wrapped in an Aggregated holder with index, check and selection state. Loading through
 * InternalItemsDeserialize numbers the items from 1, sets their check state, selects the first and
 * derives the visible columns from a type analysis, caching them until the next load. Check and
 * selection changes, loading and page load refresh the copy button and menu item, which are
 * enabled only while something is selected. Copy sends the selected items and the cached columns
 * to the clipboard. InitializeComponent must run before InitControl, because it creates the host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Behaviours;

using ContentManager.Configuration.GlobalTypes;
using ContextCtrl.ContextControl;
using Localization.Properties;
using Logger;
using Pages.Base;
using Parser.Context;
using Utilities;
using Wpf.Other;


namespace Pages.Context
{
	public class ContextPage: BasePage
	{
		#region Fields.Private
		/// <summary>
		/// Cached column set; null until FillColumnsData runs, and reset by every load.
		/// </summary>
		private ObservableCollection<ColumnDescriptor> _ColumnsDescriptor;
		/// <summary>
		/// Built on first use by the Headers property.
		/// </summary>
		private Dictionary<string, string> _Headers;
		#endregion Fields.Private

		#region Fields.Protected
		protected ContextCtrl.ContextControl.ContextCtrl ContextCtrl;
		#endregion Fields.Protected

		#region Fields.Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Integration.ElementHost ElHost;
		internal ToolStrip m_DefaultToolBar;
		internal ToolStripButton btnCopy;
		private ContextMenuStrip m_DefaultMenu;
		private ToolStripMenuItem menuCopy;
		private ToolStripSeparator separator1;
		private ToolStripMenuItem menuFind;
		private ToolStripMenuItem menuFindNext;
		#endregion Fields.Designer

		#region Methods.Private.ContextCtrl.ContextControl.ContextCtrl
		/// <summary>
		/// Needs ElHost from InitializeComponent; called earlier, assigning the child would fail on
		/// a null host.
		/// </summary>
		protected void InitControl()
		{
			ContextCtrl = new ContextCtrl.ContextControl.ContextCtrl();
			ContextCtrl.AllowDrop = true;
			ContextCtrl.Drop += new System.Windows.DragEventHandler(this.Page_DragDrop);
			ContextCtrl.KeyUp += new System.Windows.Input.KeyEventHandler(this.ContextCtrl_KeyUp);
			ContextCtrl.DragEnter += new System.Windows.DragEventHandler(this.Page_DragEnter);
			this.ContextCtrl.CheckedChanged += new System.Windows.RoutedEventHandler(this.Context_CheckedChanged);
			this.ContextCtrl.SelectionChanged += new System.Windows.RoutedEventHandler(this.Context_SelectionChanged);
			this.ContextCtrl.Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.Dispatcher_UnhandledException);
			this.ElHost.Child = ContextCtrl;
		}

		/// <summary>
		/// Logs the message and stack trace and marks the exception handled, so it does not
		/// propagate further from the hosted control's dispatcher.
		/// </summary>
		private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			EventLogger.WriteEntry(ContentManager.Configuration.AppConfig.Title, "Message:\r\n" + e.Exception.Message + "\r\nStackTrace:\r\n" + e.Exception.StackTrace);
			e.Handled = true;
		}
		#endregion Methods.Private.ContextCtrl.ContextControl.ContextCtrl

		#region Methods.Protected.Override
		protected override ContextMenuStrip DefaultMenu
		{
			get { return m_DefaultMenu; }
		}

		protected override ToolStrip DefaultToolBar
		{
			get { return m_DefaultToolBar; }
		}

		/// <summary>
		/// Both copy entries follow selection, not checks: enabled only when at least one row is
		/// selected.
		/// </summary>
		protected override void InternalModifyToolStripItems()
		{
			this.btnCopy.Enabled = this.menuCopy.Enabled = CountSelected > 0;
		}

		public override int Count
		{
			get
			{
				if (this.ContextCtrl.ItemsSource != null)
				{
					return this.ContextCtrl.ItemsSource.Count;
				}
				return 0;
			}
		}


		public override int CountSelected
		{
			get
			{
				if (this.ContextCtrl.ItemsSource == null)
				{
					return 0;
				}
				return this.ContextCtrl.ItemsSource.Count(item => item.IsSelected);
			}
		}

		public override int CountChecked
		{
			get
			{
				if (this.ContextCtrl.ItemsSource == null)
				{
					return 0;
				}
				return this.ContextCtrl.ItemsSource.Count(item => item.IsChecked);
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when nothing is loaded; otherwise the 1-based Index of
		/// each checked item in list order.
		/// </summary>
		public override IList<int> IndexChecked
		{
			get
			{
				if (this.ContextCtrl.ItemsSource == null)
				{
					return null;
				}
				return this.ContextCtrl.ItemsSource.Aggregate(new List<int>(), (lst, item) => { if (item.IsChecked) { lst.Add(item.Index); } return lst; });
			}
		}

		public override string FormatedTotalEntries
		{
			get
			{
				// Example: a page named Messages with 12 items gives "Messages (12)".
				return string.Format("{0} ({1})", LocalizedName, Count);
			}
		}
		#endregion Methods.Protected.Override

		#region Methods.Private
		/// <summary>
		/// Never null: an empty list when nothing is loaded; null entries are skipped.
		/// </summary>
		private IList<Aggregated<MMsDataInfo>> SelectedItems
		{
			get
			{
				if (this.ContextCtrl.ItemsSource == null)
				{
					return new List<Aggregated<MMsDataInfo>>();
				}
				else
				{
					return this.ContextCtrl.ItemsSource.Aggregate(new List<Aggregated<MMsDataInfo>>(), (seed, item) => { if ((item != null) && item.IsSelected) { seed.Add(item); } return seed; });
				}
			}
		}

		private Dictionary<string, string> HideColumns { get { return ContextDefinitions.HideColumns; } }
		/// <summary>
		/// Maps property paths to localized column headers; paths not listed fall back to the raw
		/// path in FillColumnsData.
		/// </summary>
		private Dictionary<string, string> Headers
		{
			get
			{
				if (_Headers == null)
				{
					_Headers = new Dictionary<string, string>() {
						{ "Item.Date", Resources.g_strDate },
						{ "Item.LocType", Resources.g_strType },
						{ "Item.LocSource", Resources.g_strSource },
						{ "Item.LocStatus", Resources.g_strStatus },
						{ "Item.FolderName", Resources.g_strFolder },
						{ "Item.Subject", Resources.g_strSubject },
						{ "Item.Mailbox", Resources.g_strMailbox },
						{ "Item.Deleted", Resources.g_strDeleted },
						{ "Item.DateSent", Resources.g_strDateSent },
						{ "Index", Resources.g_strIndex },
						{ "Item.DateCreated", Resources.g_strDateCreated },
						{ "Item.DateModified", Resources.g_strDateModified },
						{ "Item.DateReceived", Resources.g_strDateReceived },
						{ "Item.NetworkDate", Resources.g_strNetworkDate },
						};
				}
				return _Headers;
			}
		}

		/// <summary>
		/// The result is cached on first use, until the next load clears it. Calls in between
		/// return the same collection and ignore their argument.
		/// </summary>
		private ObservableCollection<ColumnDescriptor> FillColumnsData(SortedDictionary<string, string> used)
		{
			if (_ColumnsDescriptor != null)
			{
				return _ColumnsDescriptor;
			}
			_ColumnsDescriptor = new ObservableCollection<ColumnDescriptor>();
			// The sorted keys give the column order, except that "Index" is always moved to the
			// front and keys found in HideColumns get no column.
			foreach (var itemUsed in used)
			{
				if (!this.HideColumns.ContainsKey(itemUsed.Key))
				{
					if (itemUsed.Key == "Index")
					{
						_ColumnsDescriptor.Insert(0, new ColumnDescriptor() { Property = itemUsed.Key, Header = this.Headers.ContainsKey(itemUsed.Key) ? this.Headers[itemUsed.Key] : itemUsed.Key });
					}
					else
					{
						_ColumnsDescriptor.Add(new ColumnDescriptor() { Property = itemUsed.Key, Header = this.Headers.ContainsKey(itemUsed.Key) ? this.Headers[itemUsed.Key] : itemUsed.Key });
					}
				}
			}
			return _ColumnsDescriptor;
		}
		#endregion Methods.Private

		#region Methods.Protected.Serialize
		/// <summary>
		/// Always succeeds with an empty item list, no checked indexes and CheckAll.
		/// </summary>
		protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
		{
			chkItems = new List<int>();
			typeChk = TypeChecked.CheckAll;
			cnvItems = new List<MMsDataInfo>();
			return true;
		}
		#endregion Methods.Protected.Serialize

		#region Methods.Protected.DeSerialize
		protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
		{
			// Source, columns and the column cache are cleared first, so FillColumnsData rebuilds
			// from the new data instead of returning the previous set.
			if (this.ContextCtrl.ItemsSource != null)
			{
				this.ContextCtrl.ItemsSource = null;
			}
			if (ContextCtrl.DynamicColumns != null)
			{
				ContextCtrl.DynamicColumns = null;
			}
			_ColumnsDescriptor = null;
			IList<MMsDataInfo> lstMMsDataInfo = items as IList<MMsDataInfo>;
			// Anything that is not a non-empty IList<MMsDataInfo> leaves the page empty.
			if ((lstMMsDataInfo != null) && (0 < lstMMsDataInfo.Count))
			{
				int index = 1;
				this.ContextCtrl.ItemsSource = lstMMsDataInfo.Aggregate(new ObservableCollection<Aggregated<MMsDataInfo>>(), (seed, item) =>
				{
					// IsChecked reads index before Index = index++ increments it, so both use the
					// same number. CheckAll checks every item, UncheckAll none; otherwise chkItems
					// decides, e.g. {2} over three items checks only the second.
					seed.Add(new Aggregated<MMsDataInfo>()
					{
						Item = item,
						IsChecked = (TypeChecked.CheckAll == typeChk) || ((TypeChecked.UncheckAll != typeChk) && chkItems.Contains<int>(index)),
						Index = index++,
					});
					return seed;
				});
				// Selecting the first row means a fresh load enables copy.
				this.ContextCtrl.ItemsSource[0].IsSelected = true;
				SortedDictionary<string, string> data = new SortedDictionary<string, string>();
				// If the analysis fails, DynamicColumns stays null and copy receives a null column
				// set.
				if (TypeAnalisys.Analyze(this.ContextCtrl.ItemsSource, true, ref data))
				{
					this.ContextCtrl.DynamicColumns = FillColumnsData(data);
				}
			}
			// Runs for empty loads too, so copy is disabled when nothing was loaded.
			this.InternalModifyToolStripItems();
		}
		#endregion Methods.Protected.DeSerialize

		#region Constructor\Destructor
		public ContextPage(eType type)
			: base(type)
		{
			this.InitializeComponent();
			// Order matters: InitializeComponent creates ElHost, which InitControl fills.
			InitControl();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && (ContextCtrl != null))
				this.ContextCtrl.Dispatcher.UnhandledException -= new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.Dispatcher_UnhandledException);
			base.Dispose(disposing);
		}
		#endregion Constructor\Destructor

		#region Component Designer generated code
		/// <summary>
		/// Both btnCopy and menuCopy are wired to MenuCopy_Click; the toolbar starts hidden and the
		/// find items are disabled and hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContextPage));
			this.ElHost = new System.Windows.Forms.Integration.ElementHost();
			this.m_DefaultToolBar = new ToolStrip();
			this.btnCopy = new ToolStripButton();
			this.m_DefaultMenu = new ContextMenuStrip(this.components);
			this.menuCopy = new ToolStripMenuItem();
			this.separator1 = new ToolStripSeparator();
			this.menuFind = new ToolStripMenuItem();
			this.menuFindNext = new ToolStripMenuItem();
			this.m_DefaultToolBar.SuspendLayout();
			this.m_DefaultMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// ElHost
			// 
			this.ElHost.Dock = DockStyle.Fill;
			this.ElHost.Location = new Point(0, 0);
			this.ElHost.Name = "ElHost";
			this.ElHost.Size = new Size(150, 150);
			this.ElHost.TabIndex = 0;
			this.ElHost.Text = "elementHost1";
			this.ElHost.Child = null;
			// 
			// m_DefaultToolBar
			// 
			this.m_DefaultToolBar.AccessibleDescription = "private ToolStripItem[] fileButtons;";
			this.m_DefaultToolBar.GripStyle = ToolStripGripStyle.Hidden;
			this.m_DefaultToolBar.Items.AddRange(new ToolStripItem[] {
				this.btnCopy});
			this.m_DefaultToolBar.Location = new Point(0, 0);
			this.m_DefaultToolBar.Name = "m_DefaultToolBar";
			this.m_DefaultToolBar.Size = new Size(150, 46);
			this.m_DefaultToolBar.TabIndex = 18;
			this.m_DefaultToolBar.Visible = false;
			// 
			// btnCopy
			// 
			this.btnCopy.Image = ((Image)(resources.GetObject("btnCopy.Image")));
			this.btnCopy.ImageScaling = ToolStripItemImageScaling.None;
			this.btnCopy.ImageTransparentColor = Color.Magenta;
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new Size(39, 43);
			this.btnCopy.Text = "Copy";
			this.btnCopy.Click += new EventHandler(this.MenuCopy_Click);
			this.btnCopy.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnCopy.ToolTipText = "Copy selected file(s)";
			// 
			// m_DefaultMenu
			// 
			this.m_DefaultMenu.Items.AddRange(new ToolStripItem[] {
				this.menuCopy,
				this.separator1,
				this.menuFind,
				this.menuFindNext});
			this.m_DefaultMenu.Name = "contextMenu";
			this.m_DefaultMenu.Size = new Size(147, 76);
			// 
			// menuCopy
			// 
			this.menuCopy.Image = ((Image)(resources.GetObject("menuCopy.Image")));
			this.menuCopy.Name = "menuCopy";
			this.menuCopy.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
			this.menuCopy.Size = new Size(146, 22);
			this.menuCopy.Click += new EventHandler(this.MenuCopy_Click);
			this.menuCopy.Text = "Copy";
			// 
			// separator1
			// 
			this.separator1.Visible = false;
			this.separator1.Name = "separator1";
			this.separator1.Size = new Size(143, 6);
			// 
			// menuFind
			// 
			this.menuFind.Enabled = false;
			this.menuFind.Visible = false;
			this.menuFind.Image = ((Image)(resources.GetObject("menuFind.Image")));
			this.menuFind.Name = "menuFind";
			this.menuFind.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
			this.menuFind.Size = new Size(146, 22);
			this.menuFind.Text = "Find...";
			// 
			// menuFindNext
			// 
			this.menuFindNext.Enabled = false;
			this.menuFindNext.Visible = false;
			this.menuFindNext.Image = ((Image)(resources.GetObject("menuFindNext.Image")));
			this.menuFindNext.Name = "menuFindNext";
			this.menuFindNext.ShortcutKeys = Keys.F3;
			this.menuFindNext.Size = new Size(146, 22);
			this.menuFindNext.Text = "Find next";
			// 
			// ContextPage
			// 
			this.Load += new EventHandler(this.Page_Load);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_DefaultToolBar);
			this.Controls.Add(this.ElHost);
			this.Name = "ContextBase";
			this.m_DefaultToolBar.ResumeLayout(false);
			this.m_DefaultToolBar.PerformLayout();
			this.m_DefaultMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Component Designer generated code

		#region User form events
		private void Page_Load(object sender, EventArgs e)
		{
			// The refresh happens only when the page is visible at load time.
			if (this.IsVisible)
			{
				InternalModifyToolStripItems();
			}
		}

		private void Context_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			this.InternalModifyToolStripItems();
		}

		private void Context_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			this.InternalModifyToolStripItems();
		}

		private void ContextCtrl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Either Ctrl key must still be down when C is released; copy then runs even with
			// nothing selected, passing an empty list.
			if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
			{
				if (e.Key == System.Windows.Input.Key.C)
				{
					MenuCopy_Click(sender, EventArgs.Empty);
				}
			}
		}
		#endregion User form events

		#region Methods for menu, toolbar items
		private void MenuCopy_Click(object sender, EventArgs e)
		{
			// This passes the cached column set, which is null until the analysis of the loaded
			// messages has succeeded.
			ClipboardCopy.ClipboardExport(this.SelectedItems, this._ColumnsDescriptor);
		}
		#endregion Methods for menu, toolbar items


	}
}
