/*
 * Shows a backup report as an HTML page in an out-of-process browser client and lets the user edit
 * its logo and field sections. InternalItemsDeserialize takes a ReportMgr, and optionally a
 * SectWrapContainer, from the items list, clears older designated files, attaches a new browser to
 * the page and loads the report HTML file. Each edit changes the static RM, rewrites that HTML
 * file from RM.ToString() and navigates the browser to it again; applied details also set
 * SerializationRequired. Print and preview write a modified copy to a temp .htm file and hand it
 * to a hidden print browser created on first use. Excel export writes report sections row by row,
 * and XML export copies the report XML and prepends the current fields.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Excel=Microsoft.Office.Interop.Excel;
using DirectoriesManager;
using Utilities.Extensions;
using ContentManager.Configuration;
using Parser.Context;
using ReportManager;
using ReportManager.ReportParsers;
using WinForm;

namespace Pages.Report
{
	/// <summary>
	/// Report page for the Backup type; it replaces the data grid of its base page with a browser
	/// view of the report.
	/// </summary>
	public class BackupReportPage : Pages.Data.DataPage
	{
		protected static Logger.EventLogger		_logger = new Logger.EventLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());

		#region private

		/// <summary>
		/// Logo and field wrappers that the details dialog edits; read through SC, which creates an
		/// empty container when this is null.
		/// </summary>
		private	SectWrapContainer						_SC;
		/// <summary>
		/// The three FileInfo caches are overwritten on every read of their properties, which
		/// always query DirManager again.
		/// </summary>
		private FileInfo								_LogoPngFile;
		private FileInfo								_ReportXmlFile;
		private FileInfo								_ReportHtmlFile;
		
		#endregion //private

		#region Components

		/// <summary>
		/// Shows the report; disposed and recreated on each InternalItemsDeserialize.
		/// </summary>
		private CarrierProcessClient.RestrictiveWebBrowserClient	WB;
		/// <summary>
		/// Used only for print and preview; created lazily by StartPrintWebBrowser.
		/// </summary>
		private CarrierProcessClient.PrintWebBrowserClient			PWB;
		/// <summary>
		/// Hidden host for PWB, sized to the page when created.
		/// </summary>
		System.Windows.Forms.Control								_printControl;

		#endregion // Components

		#region Initialization

		public BackupReportPage()
			: base(GlobalTypes.eType.Backup)
		{
			InitializeComponent();
			InitGrid();

			// InternalItemsDeserialize fits this setting: it marshals PageAccessible and the
			// browser attach through Invoke and sleeps in a loop while the browser loads.
			_runDeserializeOnDispatcher = false;
			
			Resize += new EventHandler(BackupReportPage_Resize);
		}

		/// <summary>
		/// Produces no items: always returns false with empty lists and CheckAll.
		/// </summary>
		protected override bool InternalItemsSerialize(out IList	cnvItems, out IList<int> chkItems, out TypeChecked	typeChk)
		{
			bool succ = false;

			chkItems = new List<int>();
			typeChk = TypeChecked.CheckAll;
			cnvItems = new List<MMsDataInfo>();

			return succ;
		}

		public override bool InternalExportExcel(Excel.Worksheet worksheet, ExportType exType)
		{
			// A name-reference export has nothing to write for this page.
			if(null == worksheet || ExportType.ExportNameRef == exType)
				return false;

			worksheet.Name = LocalizedName;

			// Create report representation
			if(null == RM)
				return false;

			List<System.Web.UI.Pair>	reportSections;
			// Asks RM for the fields, properties and simulation properties sections; each entry
			// pairs a header string with an array of tables.
			if(null == (reportSections = RM.ExtractSection(ReportMgr.FieldsSection, ReportMgr.PropertiesSection, ReportMgr.PropertiesSimSection)))
				return false;

			// Row numbering starts at 1 for Excel. ExportReport returns the row below its section,
			// and one blank row follows. For example, sections of 4 and 3 rows start at rows 1 and 6.
			for(int j = 0, row = 1; j < reportSections.Count; j++)
			{
				if(null == reportSections[j])
					continue;

				string		header = reportSections[j].First as string;
				DataTable[]	fields = reportSections[j].Second as DataTable[];

				// Only the first table of each section is written.
				row = ExcelExporter.ExportReport(worksheet, row, Font, header, fields[0]);
				row++;
			}

			BaseExcel.AutoFit(worksheet);

			return true;
		}

		#endregion //Initialization

		#region Menu and control 

		/// <summary>
		/// Designated files come in a fixed order: 0 is the HTML report, 1 the XML report, 2 the
		/// logo PNG. A missing entry yields FileInfo("."), a directory, so its Exists is false and
		/// the Exists checks below bail out.
		/// </summary>
		private FileInfo LogoPngFile
		{
			get
			{
				IList<FileInfo> designatedFiles = DirectoriesManager.DirManager.GetDesigFiles(TypeId);

				_LogoPngFile = (2 < designatedFiles.Count && designatedFiles[2] != null) ? designatedFiles[2] : new FileInfo(".");

				return _LogoPngFile;
			}
		}
		private FileInfo ReportXmlFile
		{
			get
			{
				IList<FileInfo> designatedFiles = DirectoriesManager.DirManager.GetDesigFiles(TypeId);

				_ReportXmlFile = (1 < designatedFiles.Count && designatedFiles[1] != null) ? designatedFiles[1] : new FileInfo(".");

				return _ReportXmlFile;
			}
		}
		private FileInfo ReportHtmlFile
		{
			get
			{
				IList<FileInfo> designatedFiles = DirectoriesManager.DirManager.GetDesigFiles(TypeId);

				_ReportHtmlFile = (0 < designatedFiles.Count && designatedFiles[0] != null) ? designatedFiles[0] : new FileInfo(".");

				return _ReportHtmlFile;
			}
		}

		private SectWrapContainer							SC
		{
			get{ return null == _SC ? (_SC = new SectWrapContainer()) : _SC; }

			set{ _SC = value; }
		}
		/// <summary>
		/// Static, so it is shared by every instance of the page; set only by
		/// InternalItemsDeserialize.
		/// </summary>
		public static ReportMgr			RM {get; private set;}

		/// <summary>
		/// The whole report counts as one item, and only while the page is accessible.
		/// </summary>
		public override int		Count
		{ get{return PageAccessible ? 1 : 0;}}

		public override int		CountChecked
		{
			get { return PageAccessible ? 1 : 0; }
		}

		public override string	FormatedTotalEntries
		{
			get{return LocalizedName;}
		}

		protected override ContextMenuStrip DefaultMenu
		{
			get { return m_DefaultMenu; }
		}

		protected override ToolStrip DefaultToolBar
		{
			get { return m_DefaultToolBar; }
		}

		protected override void InternalModifyToolStripItems()
		{
			// XML export needs the report XML file, so both menu entries follow its existence.
			menuExport.Enabled = menuExportXml.Enabled = ReportXmlFile.Exists;
		}

		private void BackupReportPage_Resize(object sender, EventArgs e)
		{
			SetWebBrowserSize();
		}

		private void SetWebBrowserSize()
		{
			try
			{
				// A minimized or not yet laid out page has no size to pass to the browser window.
				if(Width < 1 || Height < 1)
					return;

				WB.MoveWindow(Width, Height);

			}
			catch(Exception ex)
			{
				_logger.WriteEntry(ex);
			}
		}

		/// <summary>
		/// Removes the logo section from RM, rewrites the HTML file and reloads it; nothing happens
		/// without an HTML file.
		/// </summary>
		private void MenuRemoveLogo_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			if(!this.ReportHtmlFile.Exists)
			{
				this.Cursor = Cursors.Default;
				return;
			}

			RM.RemoveLogoSection();
			ExFiles.ToFile(ReportHtmlFile.FullName, RM.ToString());

			WB.Navigate(ReportHtmlFile.FullName);
		}
		private void MenuRemoveFields_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			if(!this.ReportHtmlFile.Exists)
			{
				this.Cursor = Cursors.Default;
				return;
			}

			RM.RemoveFieldsSection();
			ExFiles.ToFile(ReportHtmlFile.FullName, RM.ToString());

			WB.Navigate(ReportHtmlFile.FullName);
		}
		/// <summary>
		/// Opens the details dialog on a copy of SC and the user settings. While it is open the
		/// dialog can apply changes through the two handlers; after OK on a writable pack, only
		/// wrappers that still differ from SC are applied again.
		/// </summary>
		private void MenuReportDetails_Click(object sender, EventArgs e)
		{
			Forms.ReportDetails		form = null;
			RDSectWrapperContainer	RDWC = null;
			try
			{
				RDWC = new RDSectWrapperContainer(SC, XmlSettings.Load(FileSettings.User.FullName));
				form = new Forms.ReportDetails(RDWC, PackIsReadOnly);
				
				form.ApplyReportLogoHandler += new Pages.Report.Forms.ApplyReportLogoDelegate(this.ApplyLogoDetails);
				form.ApplyReportDataHandler += new Pages.Report.Forms.ApplyReportDataDelegate(this.ApplyFieldsDetails);
			
				DialogResult result = form.ShowDialog();
				
				if(!PackIsReadOnly && DialogResult.OK == result)
				{
					this.Cursor	= Cursors.WaitCursor;

					if(!SC.FieldSectWrapper.Equals(RDWC.CurrentCtr.FieldSectWrapper))
						ApplyFieldsDetails(RDWC.CurrentCtr.FieldSectWrapper);					
				
					if(!SC.LogoSectWrapper.Equals(RDWC.CurrentCtr.LogoSectWrapper))
						ApplyLogoDetails(RDWC.CurrentCtr.LogoSectWrapper);

					this.Cursor	= Cursors.Default;
				}
			}
			catch(Exception	ex)
			{
				Logger.EventLogger.WriteEntry(AppConfig.Title, "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" +  ex.StackTrace);
			}
			finally
			{
				// Handlers are removed before disposal so the form keeps no reference to this
				// page.
				if(form != null)
				{
					form.ApplyReportLogoHandler -= new Pages.Report.Forms.ApplyReportLogoDelegate(this.ApplyLogoDetails);
					form.ApplyReportDataHandler -= new Pages.Report.Forms.ApplyReportDataDelegate(this.ApplyFieldsDetails);
					form.Dispose();
					form = null;
				}

				if(RDWC != null)
					RDWC = null;
			}
		}
		private void MenuXml_Export(object sender, EventArgs e)
		{
			XmlExport();
		}

		private void MenuPrintPreview_Click(object sender, EventArgs e)
		{
			ReportMgr		reportMgr;
			// RM builds a separate preview version, given the HTML file's directory; the live
			// report file is left unchanged.
			if(RM != null && RM.ModifyReportForPrintPreview(ReportHtmlFile.Directory, out reportMgr))
			{
				FileInfo tmpFile;
				if(ExFiles.ToFile((tmpFile=new FileInfo(ExFiles.GetTempFileName(".htm"))).FullName, reportMgr.ToString()))
				{
					StartPrintWebBrowser();
					PWB.Preview(tmpFile.FullName);
				}
			}
		}
		/// <summary>
		/// Creates the hidden host control and the print browser only once; later calls reuse them.
		/// </summary>
		private void StartPrintWebBrowser()
		{
			if(_printControl == null)
			{
				_printControl		= new System.Windows.Forms.Control(this, string.Empty);
				_printControl.Visible= false;
				_printControl.Width	= this.Width;
				_printControl.Height= this.Height;
			}

			if(PWB == null)
			{
				PWB = new CarrierProcessClient.PrintWebBrowserClient();
				PWB.Attach(_printControl);
				PWB.SetVisible(false);
				PWB.MoveWindow(this.Width, this.Height);
			}
		}

		private void MenuPrint_Click(object sender, EventArgs e)
		{
			ReportMgr		reportMgr;
			if(RM != null && RM.ModifyReportForPrint(ReportHtmlFile.Directory, out reportMgr))
			{
				FileInfo tmpFile;
				if(ExFiles.ToFile((tmpFile=new FileInfo(ExFiles.GetTempFileName(".htm"))).FullName, reportMgr.ToString()))
				{
					StartPrintWebBrowser();
					PWB.Print(tmpFile.FullName);
				}
			}
		}

		#endregion

		#region Grid Handling

		/// <summary>
		/// The page shows a browser instead of a grid, so the base grid is disposed after
		/// InitializeComponent has set it up.
		/// </summary>
		private void InitGrid()
		{
			if(_DataGrid != null)
			{
				_DataGrid.Dispose();
				_DataGrid = null;
			}
		}

		/// <summary>
		/// Runs in order: make the page inaccessible, drop old browsers, take RM and SC from items,
		/// delete old designated files, attach a new browser on the UI thread, load the HTML
		/// report, wait for it, resize, make the page accessible again.
		/// </summary>
		protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
		{
            
            this.Invoke(new Action(
                    () =>
                    {
                        try
                        {
                            PageAccessible = false;
                        }
                        catch (Exception ex)
                        {
                            _logger.WriteEntry(ex);
                        }
                    }));

            if (PWB != null || WB != null)
            {
                if (PWB != null)
                {
                    PWB.Dispose();
                    PWB = null;
                }

                if (WB != null)
                {
                    WB.Dispose();
                    WB = null;
                }
            }

			SC = null;
		
			// RM is cleared first, so an empty list or a first item that is not a ReportMgr leaves
			// RM null and ends loading with the page still inaccessible.
			RM = null;
			if(0 < items.Count)
				RM = items[0] as ReportMgr;

			if(RM == null)
				return;

			if(1 < items.Count)
				SC = items[1] as SectWrapContainer;

			FileInfo logoPngFile = LogoPngFile;

			// Remove old report designed files
			try
			{
				// Deletes files with FileExts in DesignatedDir, passing the three current
				// designated files as a list; a failure is logged and loading goes on.
				ExFiles.DeleteFilesByExt(DesignatedDir, FileExts, new List<FileInfo>{
							LogoPngFile,
							ReportXmlFile,
							ReportHtmlFile
						});
			}
			catch(Exception	ex)
			{
				Logger.EventLogger.WriteEntry(AppConfig.Title, "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" +  ex.StackTrace);
			}

			// Holds an exception thrown inside Invoke so it can be rethrown on the calling thread.
			Exception exDb = null;
			WB = new CarrierProcessClient.RestrictiveWebBrowserClient();

			this.Invoke(new Action(
							  () => 
							  {
								  try
								  {
									  WB.Attach(this);
								  }
								  catch(Exception ex)
								  {
									  exDb = ex;
								  }
							  }));
			if(exDb != null)
				throw exDb;
			
			
			WB.Navigate(ReportHtmlFile.FullName);

			// Polls every 100 ms until the report has loaded, so sizing happens on a ready window.
			while(WB.IsBusy())
			{
				System.Threading.Thread.Sleep(100);
			}

			SetWebBrowserSize();

            this.Invoke(new Action(
                    () =>
                    {
                        try
                        {
                            PageAccessible = true;
                        }
                        catch (Exception ex)
                        {
                            _logger.WriteEntry(ex);
                        }
                    }));
			
		}
		/// <summary>
		/// When the pack comes from a device, the details dialog opens at once after serialization.
		/// </summary>
		public override void	PostItemsSerialize()
		{
			if(PageAccessible && CPackFromDevice)
				MenuReportDetails_Click(null, null);
		}
		#endregion 

		#region ApplyDetails
		/// <summary>
		/// Copies each section into a new wrapper in SC; the title is copied only when non-empty. A
		/// null argument clears the field wrapper.
		/// </summary>
		public void ApplyFieldsDetails(FieldSectWrapper	_FieldSectWrap)
		{
			if(_FieldSectWrap != null)
			{
				SC.FieldSectWrapper = new FieldSectWrapper();
				for(int i=0; i < _FieldSectWrap.Count; i++)
				{
					SC.FieldSectWrapper.Add(new FieldSection(_FieldSectWrap[i]));
				}
				if(!string.IsNullOrEmpty(_FieldSectWrap.Title))
					SC.FieldSectWrapper.Title = _FieldSectWrap.Title;
			}
			else
				SC.FieldSectWrapper = null;

			SerializationRequired = true;

			// The section is inserted when it has a title or at least one field, e.g. a title with
			// zero fields still inserts; otherwise it is removed. RM receives the wrapper passed
			// in, not the copy.
			if(((SC.FieldSectWrapper != null) && !string.IsNullOrEmpty(SC.FieldSectWrapper.Title)) || ((SC.FieldSectWrapper != null) && (SC.FieldSectWrapper.Count > 0)))
				RM.InsertFieldSection(_FieldSectWrap);
			else
				RM.RemoveFieldsSection();

			ExFiles.ToFile(ReportHtmlFile.FullName, RM.ToString());

			WB.Navigate(ReportHtmlFile.FullName);
		}
		/// <summary>
		/// A null logo changes nothing. Otherwise SC gets a copy and the page is marked for
		/// serialization before the PNG is generated.
		/// </summary>
		public void	ApplyLogoDetails(LogoSectWrapper logo)
		{
			if(logo == null)
				return;

			SC.LogoSectWrapper = new LogoSectWrapper(logo);
			SerializationRequired = true;
			// The logo image is generated under a fixed name in the designated directory.
			string filenamePng = Path.Combine(DesignatedDir.FullName, "Logo.png");

			// A logo section is needed when an image is set and shown, or when text above or below
			// is shown; e.g. text above with ShowLogo false still inserts.
			if(((SC.LogoSectWrapper.LogoImage != null) && SC.LogoSectWrapper.ShowLogo) || SC.LogoSectWrapper.ShowTextAboveLogo || SC.LogoSectWrapper.ShowTextBelowLogo)
			{
				// If the PNG cannot be written, RM and the HTML file stay unchanged, though SC
				// already holds the new logo.
				if(!ReportMgr.GenerateLogoPngFile(SC.LogoSectWrapper, filenamePng))
					return;

				RM.InsertLogoSection(SC.LogoSectWrapper);
			}
			else
				RM.RemoveLogoSection();

			ExFiles.ToFile(ReportHtmlFile.FullName, RM.ToString());

			WB.Navigate(ReportHtmlFile.FullName);
		
		}

		#endregion 

		/// <summary>
		/// Exports the report XML to a chosen file and, when RM has fields, replaces its
		/// optional_fields element with them.
		/// </summary>
		private void XmlExport()
		{
			if(!ReportXmlFile.Exists)
				return;

			SimpleSaveFileDialog dlg = new SimpleSaveFileDialog();
			dlg.Title			= Localization.Properties.Resources.g_strExportFileTo;
			dlg.Filter			= Localization.Properties.Resources.g_strXmlFilter;
			dlg.MsgBoxMessage	= Localization.Properties.Resources.g_strFileAcessDenied;
			dlg.MsgBoxTitle		= AppConfig.Title;

			if(DialogResult.OK == dlg.ShowDialog())
			{
				try
				{
					ReportXmlFile.CopyTo(dlg.FileName, true);
				
					// Save GUI Fields
					System.Xml.XmlElement element = RM.FieldsSectionToXml();
					// With no fields the export is a plain copy.
					if(element == null || element.ChildNodes.Count == 0)
						return;

					// Loading into the element's own document lets it be prepended without
					// importing it.
					System.Xml.XmlDocument	doc = element.OwnerDocument;

					doc.Load(dlg.FileName);

					System.Xml.XmlElement	root = doc["reports"];
					// An existing optional_fields element is removed so the file ends up with one
					// copy.
					if(root["optional_fields"] != null)
						root["optional_fields"].ParentNode.RemoveChild(root["optional_fields"]);

					root.PrependChild(element);

					doc.Save(dlg.FileName);
				}
				catch(Exception ex)
				{
					// Any failure is logged and reported; a partly written file may remain.
					Logger.EventLogger.WriteEntry(AppConfig.Title, "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" +  ex.StackTrace);

					MessageBox.Show(Localization.Properties.Resources.g_strExportFailed, AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			dlg = null;
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip m_DefaultToolBar;
		private System.Windows.Forms.ContextMenuStrip m_DefaultMenu;
		private System.Windows.Forms.ToolStripMenuItem menuPrintPreview;
		private System.Windows.Forms.ToolStripMenuItem menuPrint;
		private System.Windows.Forms.ToolStripMenuItem saveAsPDFToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem removeLogoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeTextFieldsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem m_ReportDetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuExport;
		private System.Windows.Forms.ToolStripMenuItem menuExportXml;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton m_ReportDetailsBtn;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// The browser clients are not controls of the page, so they are released here.
				if(PWB != null)
					PWB.Dispose();

				if(WB != null)
					WB.Dispose();
			}
			base.Dispose( disposing );		
		}

		/// <summary>
		/// Builds the context menu and the toolbar; the details dialog opens from both a menu item
		/// and a toolbar button.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupReportPage));
			this.m_DefaultMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_ReportDetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.saveAsPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeLogoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeTextFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuExportXml = new System.Windows.Forms.ToolStripMenuItem();
			this.m_DefaultToolBar = new System.Windows.Forms.ToolStrip();
			this.m_ReportDetailsBtn = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
			this.m_DefaultMenu.SuspendLayout();
			this.m_DefaultToolBar.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this._DataGrid, "_DataGrid");
			this.m_DefaultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPrint,
            this.menuPrintPreview,
            this.toolStripSeparator2,
            this.m_ReportDetToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveAsPDFToolStripMenuItem,
            this.removeLogoToolStripMenuItem,
            this.removeTextFieldsToolStripMenuItem,
            this.toolStripSeparator3,
            this.menuExport});
			this.m_DefaultMenu.Name = "additionalMenu";
			resources.ApplyResources(this.m_DefaultMenu, "m_DefaultMenu");
			resources.ApplyResources(this.menuPrint, "menuPrint");
			this.menuPrint.Name = "menuPrint";
			this.menuPrint.Click += new System.EventHandler(this.MenuPrint_Click);
			resources.ApplyResources(this.menuPrintPreview, "menuPrintPreview");
			this.menuPrintPreview.Name = "menuPrintPreview";
			this.menuPrintPreview.Click += new System.EventHandler(this.MenuPrintPreview_Click);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.m_ReportDetToolStripMenuItem.Name = "m_ReportDetToolStripMenuItem";
			resources.ApplyResources(this.m_ReportDetToolStripMenuItem, "m_ReportDetToolStripMenuItem");
			this.m_ReportDetToolStripMenuItem.Click += new System.EventHandler(this.MenuReportDetails_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			resources.ApplyResources(this.saveAsPDFToolStripMenuItem, "saveAsPDFToolStripMenuItem");
			this.saveAsPDFToolStripMenuItem.Name = "saveAsPDFToolStripMenuItem";
			resources.ApplyResources(this.removeLogoToolStripMenuItem, "removeLogoToolStripMenuItem");
			this.removeLogoToolStripMenuItem.Name = "removeLogoToolStripMenuItem";
			this.removeLogoToolStripMenuItem.Click += new System.EventHandler(this.MenuRemoveLogo_Click);
			resources.ApplyResources(this.removeTextFieldsToolStripMenuItem, "removeTextFieldsToolStripMenuItem");
			this.removeTextFieldsToolStripMenuItem.Name = "removeTextFieldsToolStripMenuItem";
			this.removeTextFieldsToolStripMenuItem.Click += new System.EventHandler(this.MenuRemoveFields_Click);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.menuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExportXml});
			this.menuExport.Name = "menuExport";
			resources.ApplyResources(this.menuExport, "menuExport");
			resources.ApplyResources(this.menuExportXml, "menuExportXml");
			this.menuExportXml.Name = "menuExportXml";
			this.menuExportXml.Click += new System.EventHandler(this.MenuXml_Export);
			resources.ApplyResources(this.m_DefaultToolBar, "m_DefaultToolBar");
			this.m_DefaultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_DefaultToolBar.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.m_DefaultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ReportDetailsBtn});
			this.m_DefaultToolBar.Name = "m_DefaultToolBar";
			resources.ApplyResources(this.m_ReportDetailsBtn, "m_ReportDetailsBtn");
			this.m_ReportDetailsBtn.Name = "m_ReportDetailsBtn";
			this.m_ReportDetailsBtn.Click += new System.EventHandler(this.MenuReportDetails_Click);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_DefaultToolBar);
			this.Name = "BackupReport";
			this.Controls.SetChildIndex(this.m_DefaultToolBar, 0);
			this.Controls.SetChildIndex(this._DataGrid, 0);
			((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
			this.m_DefaultMenu.ResumeLayout(false);
			this.m_DefaultToolBar.ResumeLayout(false);
			this.m_DefaultToolBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion // Windows Form Designer generated code


	}
}
