/*
 * A modal dialog edits report settings held in one container: a titled list of field sections and
 * a logo section. The constructor loads both from the user settings file. The field grid binds to
 * the field list, while the logo values are copied into individual controls. OK, Apply and Save As
 * copy the logo controls and the title back, validate the fields, and write the container to a
 * file. Open imports another file into the form. Edits set SaveRequired, which closing checks.
 * Initialized stays false until loading ends, so the size and ratio handlers stay quiet during
 * construction.
 */
namespace Pages
{
namespace Report
{
namespace Forms
{
	/// <summary>
	/// The field grid works on FieldSectWrapper itself, so grid edits, adds, deletes and moves
	/// change the container at once. Logo values live only in the controls until FetchLogoItems
	/// copies them back.
	/// </summary>
	public class ReportSettings : System.Windows.Forms.Form
	{
		#region Data Members

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Image picker used by AddLogoButton_Click. Its title and filter come from the form's
		/// resources.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog	ofdBrowseLogo;
		private System.Windows.Forms.Button			buttonCancel;
		private System.Windows.Forms.Button			buttonApply;
		private System.Windows.Forms.Button			buttonOK;
		private System.Windows.Forms.Panel			panelControlButtons;
		private System.Windows.Forms.Panel			TabsPlaceHolderPanel;

		private System.Windows.Forms.TabControl		m_TabControl;

		private System.Windows.Forms.TabPage		tabFieldsSetting;

		private System.Windows.Forms.GroupBox		m_FieldsDataGroupBox;	// data group
		/// <summary>
		/// Bound by InitComboValuesGrid to the selected combo field's ComboValuesList and unbound
		/// by ResetComboValuesGrid. Only its Name column is visible.
		/// </summary>
		private Janus.Windows.GridEX.GridEX			_ComboValuesGrid;
		/// <summary>
		/// Bound by InitFieldsGrid to SectWrapContainer.FieldSectWrapper. Row order is field order,
		/// which MoveRow changes in the list itself.
		/// </summary>
		private Janus.Windows.GridEX.GridEX			_FieldsJanusGrid;
		/// <summary>
		/// Filled from FieldSectWrapper.Title on load. It is copied back only by FetchFieldsItems,
		/// after validation passes.
		/// </summary>
		private System.Windows.Forms.TextBox		TitleTextBox;
		private System.Windows.Forms.GroupBox		m_TitleGroupBox;
		private System.Windows.Forms.GroupBox		m_FieldsGroupBox;		
		private System.Windows.Forms.Button			btnRestoreDefault;
		private System.Windows.Forms.Button			btnDeleteField;
		private System.Windows.Forms.Button			buttonMoveFieldUp;
		private System.Windows.Forms.Button			btnAddField;
		private System.Windows.Forms.Button			buttonMoveFieldDown;
		private System.Windows.Forms.Button			buttonDelete;

		


		private System.Windows.Forms.TabPage		tabOrganizationLogo;

		private System.Windows.Forms.TextBox		m_BelowLogoTextBox;
		private System.Windows.Forms.TextBox		m_AboveLogoTextBox;
		private System.Windows.Forms.GroupBox		m_TextBelowLogoGroupBox;
		/// <summary>
		/// Spinner limited to 1 to 50. FetchLogoItems stores its value as BelowLogoFontSize.
		/// </summary>
		private System.Windows.Forms.NumericUpDown	m_BelowLogoFontSizeComboBox;
		private System.Windows.Forms.Label			label4;
		private System.Windows.Forms.ComboBox		m_BelowAlignmentComboBox;
		private System.Windows.Forms.Label			label5;
		private System.Windows.Forms.Label			label14;
		private System.Windows.Forms.ComboBox		m_BelowLogoFontComboBox;
		private System.Windows.Forms.CheckBox		m_BelowLogoShowTextCheckBox;
		private System.Windows.Forms.PictureBox		m_LogoPictureBox;
		private System.Windows.Forms.GroupBox		m_TextAboveLogoGroupBox;
		private System.Windows.Forms.NumericUpDown	m_AboveLogoFontSizeComboBox;
		private System.Windows.Forms.Label			label2;
		private System.Windows.Forms.ComboBox		m_AboveLogoAlignmentComboBox;
		private System.Windows.Forms.Label			label13;
		private System.Windows.Forms.Label			label12;
		private System.Windows.Forms.ComboBox		m_AboveLogoFontComboBox;
		private System.Windows.Forms.CheckBox		m_AboveLogoShowTextCheckBox;
		private System.Windows.Forms.GroupBox		m_OptionalLogoGroupBox;
		private System.Windows.Forms.Button			btnAddLogo;
		private System.Windows.Forms.CheckBox		m_ShowLogoCheckBox;
		private System.Windows.Forms.Label			label3;
		private System.Windows.Forms.Label			label10;
		private System.Windows.Forms.ComboBox		m_LogoAlignmentCombo;
		private System.Windows.Forms.Label			label11;
		/// <summary>
		/// Height limit. FetchLogoItems stores its IntValue as LogoHeight, and UpdateRatioXY reads
		/// it when deriving the width.
		/// </summary>
		private WinForm.NumericTextBox				m_YLimitTextBox;
		private System.Windows.Forms.Label			m_LimitSizeLabel;
		private System.Windows.Forms.Label			label8;
		/// <summary>
		/// Width limit. FetchLogoItems stores its IntValue as LogoWidth, and UpdateRatioXY reads it
		/// when deriving the height.
		/// </summary>
		private WinForm.NumericTextBox				m_XLimitTextBox;
		private System.Windows.Forms.Label			label9;
		private System.Windows.Forms.Button			btnDeleteComboValue;
		private System.Windows.Forms.Button			btnAddComboValue;
		/// <summary>
		/// While checked, an edit to either size box rewrites the other box through UpdateRatioXY.
		/// </summary>
		private System.Windows.Forms.CheckBox		m_MaintainRatioCheckBox;
		private System.Windows.Forms.GroupBox		m_LimitLogoSizeGroupBox;
		private System.Windows.Forms.Button			btnRemoveLogo;
		private System.Windows.Forms.ToolStripMenuItem	toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem	menuOpenFile;
		private System.Windows.Forms.ToolStripMenuItem	menuSaveFileAs;
		private System.Windows.Forms.ToolStripMenuItem	settingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem	menuItemDefaultValue;
		private System.Windows.Forms.MenuStrip				menuStrip1;


		
		/// <summary>
		/// True only while UpdateRatioXY is writing a size box, so the TextChanged it causes
		/// doesn't rescale again.
		/// </summary>
		private bool				m_bUpdateRatioEdit = false;

		/// <summary>
		/// Backing field for the container of the field and logo wrappers that the form loads,
		/// edits and saves. Read through SectWrapContainer.
		/// </summary>
		private ReportManager.ReportParsers.SectWrapContainer	_SectWrapContainer;
		/// <summary>
		/// Backing field for the export dialog. It is filled on the first read of UFSfFileDialog.
		/// </summary>
		private WinForm.SimpleSaveFileDialog					_UFSfFileDialog;

		#endregion // data

		#region Properties

		/// <summary>
		/// False during construction, so control events raised while loading are ignored by the
		/// handlers that check it.
		/// </summary>
		private bool Initialized { get; set; }

		/// <summary>
		/// Set by any edit. When true, closing the form asks whether to save.
		/// </summary>
		private bool SaveRequired { get; set; }

		/// <summary>
		/// Created on first read, so it is never null when read.
		/// </summary>
		private ReportManager.ReportParsers.SectWrapContainer SectWrapContainer
		{
			get
			{
				if (null == _SectWrapContainer)
					_SectWrapContainer = new ReportManager.ReportParsers.SectWrapContainer();

				return _SectWrapContainer;
			}
			set
			{
				_SectWrapContainer = value;
			}
		}

		/// <summary>
		/// Created on first use and reused for later exports.
		/// </summary>
		public WinForm.SimpleSaveFileDialog UFSfFileDialog
		{
			get
			{
				if (null == _UFSfFileDialog)
				{
					// Title, filter and the message box text for denied access are set once, on
					// creation.
					_UFSfFileDialog = new WinForm.SimpleSaveFileDialog()
					{
						Title			= Localization.Properties.Resources.g_strExportFileTo,
						Filter			= Localization.Properties.Resources.g_strUFSFFilter,
						MsgBoxMessage	= Localization.Properties.Resources.g_strFileAcessDenied,
						MsgBoxTitle		= ContentManager.Configuration.AppConfig.Title
					};
				}

				return _UFSfFileDialog;
			}
		}

		#endregion // Properties
		
		#region Ctors and Dtors

		/// <summary>
		/// If the user file is missing, both loaders return early and the controls keep the values
		/// InitializeComponent gave them.
		/// </summary>
		public ReportSettings()
		{
			InitializeComponent();

			// Loading happens before Initialized is set, so the size boxes' TextChanged handlers
			// neither rescale nor mark changes during load.
			InitFieldsSettings(ReportManager.FileSettings.User.FullName);
			InitLogoSettings(ReportManager.FileSettings.User.FullName);

			// Each installed family name goes into both font combos, in the order
			// FontFamily.Families returns them.
			foreach (System.Drawing.FontFamily _family in System.Drawing.FontFamily.Families)
			{
				m_AboveLogoFontComboBox.Items.Add(_family.Name);
				m_BelowLogoFontComboBox.Items.Add(_family.Name);
			}

			// Must come last. The ratio and size handlers do nothing until this is true.
			Initialized = true;
		}

		/// <summary>
		/// Disposes the components container when disposing, then the base form, which disposes its
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}	

		#region InitializeComponent

		/// <summary>
		/// Creates every control and applies the localized texts and layout from the form's
		/// resources. It also wires each event handler. Layout is suspended throughout and resumed
		/// at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSettings));




			this.ofdBrowseLogo = new System.Windows.Forms.OpenFileDialog();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelControlButtons = new System.Windows.Forms.Panel();
			this.TabsPlaceHolderPanel = new System.Windows.Forms.Panel();
			this.m_TabControl = new System.Windows.Forms.TabControl();
			this.tabFieldsSetting = new System.Windows.Forms.TabPage();
			this.m_FieldsDataGroupBox = new System.Windows.Forms.GroupBox();
			this.btnDeleteComboValue = new System.Windows.Forms.Button();
			this.btnAddComboValue = new System.Windows.Forms.Button();
			this._ComboValuesGrid = new Janus.Windows.GridEX.GridEX();
			this._FieldsJanusGrid = new Janus.Windows.GridEX.GridEX();
			this.TitleTextBox = new System.Windows.Forms.TextBox();
			this.m_TitleGroupBox = new System.Windows.Forms.GroupBox();
			this.m_FieldsGroupBox = new System.Windows.Forms.GroupBox();
			this.btnRestoreDefault = new System.Windows.Forms.Button();
			this.btnDeleteField = new System.Windows.Forms.Button();
			this.buttonMoveFieldUp = new System.Windows.Forms.Button();
			this.btnAddField = new System.Windows.Forms.Button();
			this.buttonMoveFieldDown = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.tabOrganizationLogo = new System.Windows.Forms.TabPage();
			this.m_AboveLogoTextBox = new System.Windows.Forms.TextBox();
			this.m_TextBelowLogoGroupBox = new System.Windows.Forms.GroupBox();
			this.m_BelowLogoTextBox = new System.Windows.Forms.TextBox();
			this.m_BelowLogoFontSizeComboBox = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.m_BelowAlignmentComboBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.m_BelowLogoFontComboBox = new System.Windows.Forms.ComboBox();
			this.m_BelowLogoShowTextCheckBox = new System.Windows.Forms.CheckBox();
			this.m_LogoPictureBox = new System.Windows.Forms.PictureBox();
			this.m_TextAboveLogoGroupBox = new System.Windows.Forms.GroupBox();
			this.m_AboveLogoFontSizeComboBox = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.m_AboveLogoAlignmentComboBox = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.m_AboveLogoFontComboBox = new System.Windows.Forms.ComboBox();
			this.m_AboveLogoShowTextCheckBox = new System.Windows.Forms.CheckBox();
			this.m_OptionalLogoGroupBox = new System.Windows.Forms.GroupBox();
			this.btnRemoveLogo = new System.Windows.Forms.Button();
			this.btnAddLogo = new System.Windows.Forms.Button();
			this.m_ShowLogoCheckBox = new System.Windows.Forms.CheckBox();
			this.m_YLimitTextBox = new WinForm.NumericTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.m_LogoAlignmentCombo = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.m_XLimitTextBox = new WinForm.NumericTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.m_LimitLogoSizeGroupBox = new System.Windows.Forms.GroupBox();
			this.m_LimitSizeLabel = new System.Windows.Forms.Label();
			this.m_MaintainRatioCheckBox = new System.Windows.Forms.CheckBox();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOpenFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSaveFileAs = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDefaultValue = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.panelControlButtons.SuspendLayout();
			this.TabsPlaceHolderPanel.SuspendLayout();
			this.m_TabControl.SuspendLayout();
			this.tabFieldsSetting.SuspendLayout();
			this.m_FieldsDataGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ComboValuesGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._FieldsJanusGrid)).BeginInit();
			this.m_FieldsGroupBox.SuspendLayout();
			this.tabOrganizationLogo.SuspendLayout();
			this.m_TextBelowLogoGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_BelowLogoFontSizeComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_LogoPictureBox)).BeginInit();
			this.m_TextAboveLogoGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_AboveLogoFontSizeComboBox)).BeginInit();
			this.m_OptionalLogoGroupBox.SuspendLayout();
			this.m_LimitLogoSizeGroupBox.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ofdBrowseLogo
			// 
			resources.ApplyResources(this.ofdBrowseLogo, "ofdBrowseLogo");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// panelControlButtons
			// 
			this.panelControlButtons.Controls.Add(this.buttonOK);
			this.panelControlButtons.Controls.Add(this.buttonApply);
			this.panelControlButtons.Controls.Add(this.buttonCancel);
			resources.ApplyResources(this.panelControlButtons, "panelControlButtons");
			this.panelControlButtons.Name = "panelControlButtons";
			// 
			// TabsPlaceHolderPanel
			// 
			this.TabsPlaceHolderPanel.Controls.Add(this.m_TabControl);
			resources.ApplyResources(this.TabsPlaceHolderPanel, "TabsPlaceHolderPanel");
			this.TabsPlaceHolderPanel.Name = "TabsPlaceHolderPanel";
			// 
			// m_TabControl
			// 
			this.m_TabControl.Controls.Add(this.tabFieldsSetting);
			this.m_TabControl.Controls.Add(this.tabOrganizationLogo);
			resources.ApplyResources(this.m_TabControl, "m_TabControl");
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.SelectedIndex = 0;
			this.m_TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
			// 
			// tabFieldsSetting
			// 
			this.tabFieldsSetting.Controls.Add(this.m_FieldsDataGroupBox);
			this.tabFieldsSetting.Controls.Add(this._FieldsJanusGrid);
			this.tabFieldsSetting.Controls.Add(this.TitleTextBox);
			this.tabFieldsSetting.Controls.Add(this.m_TitleGroupBox);
			this.tabFieldsSetting.Controls.Add(this.m_FieldsGroupBox);
			resources.ApplyResources(this.tabFieldsSetting, "tabFieldsSetting");
			this.tabFieldsSetting.Name = "tabFieldsSetting";
			this.tabFieldsSetting.UseVisualStyleBackColor = true;
			// 
			// m_FieldsDataGroupBox
			// 
			resources.ApplyResources(this.m_FieldsDataGroupBox, "m_FieldsDataGroupBox");
			this.m_FieldsDataGroupBox.Controls.Add(this.btnDeleteComboValue);
			this.m_FieldsDataGroupBox.Controls.Add(this.btnAddComboValue);
			this.m_FieldsDataGroupBox.Controls.Add(this._ComboValuesGrid);
			this.m_FieldsDataGroupBox.Name = "m_FieldsDataGroupBox";
			this.m_FieldsDataGroupBox.TabStop = false;
			// 
			// btnDeleteComboValue
			// 
			resources.ApplyResources(this.btnDeleteComboValue, "btnDeleteComboValue");
			this.btnDeleteComboValue.Name = "btnDeleteComboValue";
			this.btnDeleteComboValue.UseVisualStyleBackColor = true;
			this.btnDeleteComboValue.Click += new System.EventHandler(this.ComboGrid_ButtonDelete);
			// 
			// btnAddComboValue
			// 
			resources.ApplyResources(this.btnAddComboValue, "btnAddComboValue");
			this.btnAddComboValue.Name = "btnAddComboValue";
			this.btnAddComboValue.UseVisualStyleBackColor = true;
			this.btnAddComboValue.Click += new System.EventHandler(this.ComboGrid_ButtonAdd);
			// 
			// _ComboValuesGrid
			// 
			this._ComboValuesGrid.AllowColumnDrag = false;
			this._ComboValuesGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			resources.ApplyResources(this._ComboValuesGrid, "_ComboValuesGrid");
			this._ComboValuesGrid.AutoEdit = true;
			this._ComboValuesGrid.AutomaticSort = false;
			this._ComboValuesGrid.CellToolTip = Janus.Windows.GridEX.CellToolTip.Display;
			this._ComboValuesGrid.ColumnAutoResize = true;
			this._ComboValuesGrid.GroupByBoxVisible = false;
			this._ComboValuesGrid.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
			this._ComboValuesGrid.Name = "_ComboValuesGrid";
			this._ComboValuesGrid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
			this._ComboValuesGrid.RepeatHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			this._ComboValuesGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.ComboGrid_CellValueChanged);
			this._ComboValuesGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.ComboGrid_FormattingRow);
			// 
			// _FieldsJanusGrid
			// 
			this._FieldsJanusGrid.AllowColumnDrag = false;
			this._FieldsJanusGrid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			resources.ApplyResources(this._FieldsJanusGrid, "_FieldsJanusGrid");
			this._FieldsJanusGrid.AutoEdit = true;
			this._FieldsJanusGrid.AutomaticSort = false;
			this._FieldsJanusGrid.CellToolTip = Janus.Windows.GridEX.CellToolTip.Display;
			this._FieldsJanusGrid.ColumnAutoResize = true;
			this._FieldsJanusGrid.GroupByBoxVisible = false;
			this._FieldsJanusGrid.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
			this._FieldsJanusGrid.Name = "_FieldsJanusGrid";
			this._FieldsJanusGrid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
			this._FieldsJanusGrid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.FieldsGrid_ColumnButtonClick);
			this._FieldsJanusGrid.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.FieldsGrid_OnEditingCell);
			this._FieldsJanusGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FieldsGrid_KeyDown);
			this._FieldsJanusGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.ComboGrid_CellValueChanged);
			this._FieldsJanusGrid.SelectionChanged += new System.EventHandler(this.FieldsGrid_SelectionChanged);
			// 
			// TitleTextBox
			// 
			resources.ApplyResources(this.TitleTextBox, "TitleTextBox");
			this.TitleTextBox.Name = "TitleTextBox";
			// 
			// m_TitleGroupBox
			// 
			resources.ApplyResources(this.m_TitleGroupBox, "m_TitleGroupBox");
			this.m_TitleGroupBox.Name = "m_TitleGroupBox";
			this.m_TitleGroupBox.TabStop = false;
			// 
			// m_FieldsGroupBox
			// 
			resources.ApplyResources(this.m_FieldsGroupBox, "m_FieldsGroupBox");
			this.m_FieldsGroupBox.Controls.Add(this.btnRestoreDefault);
			this.m_FieldsGroupBox.Controls.Add(this.btnDeleteField);
			this.m_FieldsGroupBox.Controls.Add(this.buttonMoveFieldUp);
			this.m_FieldsGroupBox.Controls.Add(this.btnAddField);
			this.m_FieldsGroupBox.Controls.Add(this.buttonMoveFieldDown);
			this.m_FieldsGroupBox.Controls.Add(this.buttonDelete);
			this.m_FieldsGroupBox.Name = "m_FieldsGroupBox";
			this.m_FieldsGroupBox.TabStop = false;
			// 
			// btnRestoreDefault
			// 
			resources.ApplyResources(this.btnRestoreDefault, "btnRestoreDefault");
			this.btnRestoreDefault.Name = "btnRestoreDefault";
			this.btnRestoreDefault.UseVisualStyleBackColor = true;
			this.btnRestoreDefault.Click += new System.EventHandler(this.RestoreDefaultButton_Click);
			// 
			// btnDeleteField
			// 
			resources.ApplyResources(this.btnDeleteField, "btnDeleteField");
			this.btnDeleteField.Name = "btnDeleteField";
			this.btnDeleteField.UseVisualStyleBackColor = true;
			this.btnDeleteField.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// buttonMoveFieldUp
			// 
			resources.ApplyResources(this.buttonMoveFieldUp, "buttonMoveFieldUp");
			this.buttonMoveFieldUp.Name = "buttonMoveFieldUp";
			this.buttonMoveFieldUp.UseVisualStyleBackColor = true;
			this.buttonMoveFieldUp.Click += new System.EventHandler(this.FieldsGrid_ButtonMoveUp);
			// 
			// btnAddField
			// 
			resources.ApplyResources(this.btnAddField, "btnAddField");
			this.btnAddField.Name = "btnAddField";
			this.btnAddField.UseVisualStyleBackColor = true;
			this.btnAddField.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// buttonMoveFieldDown
			// 
			resources.ApplyResources(this.buttonMoveFieldDown, "buttonMoveFieldDown");
			this.buttonMoveFieldDown.Name = "buttonMoveFieldDown";
			this.buttonMoveFieldDown.UseVisualStyleBackColor = true;
			this.buttonMoveFieldDown.Click += new System.EventHandler(this.FieldsGrid_ButtonMoveDown);
			// 
			// buttonDelete
			// 
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			// 
			// tabOrganizationLogo
			// 
			this.tabOrganizationLogo.Controls.Add(this.m_AboveLogoTextBox);
			this.tabOrganizationLogo.Controls.Add(this.m_TextBelowLogoGroupBox);
			this.tabOrganizationLogo.Controls.Add(this.m_LogoPictureBox);
			this.tabOrganizationLogo.Controls.Add(this.m_TextAboveLogoGroupBox);
			this.tabOrganizationLogo.Controls.Add(this.m_OptionalLogoGroupBox);
			resources.ApplyResources(this.tabOrganizationLogo, "tabOrganizationLogo");
			this.tabOrganizationLogo.Name = "tabOrganizationLogo";
			this.tabOrganizationLogo.UseVisualStyleBackColor = true;
			// 
			// m_AboveLogoTextBox
			// 
			resources.ApplyResources(this.m_AboveLogoTextBox, "m_AboveLogoTextBox");
			this.m_AboveLogoTextBox.Name = "m_AboveLogoTextBox";
			// 
			// m_TextBelowLogoGroupBox
			// 
			resources.ApplyResources(this.m_TextBelowLogoGroupBox, "m_TextBelowLogoGroupBox");
			this.m_TextBelowLogoGroupBox.Controls.Add(this.m_BelowLogoTextBox);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.m_BelowLogoFontSizeComboBox);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.label4);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.m_BelowAlignmentComboBox);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.label5);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.label14);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.m_BelowLogoFontComboBox);
			this.m_TextBelowLogoGroupBox.Controls.Add(this.m_BelowLogoShowTextCheckBox);
			this.m_TextBelowLogoGroupBox.Name = "m_TextBelowLogoGroupBox";
			this.m_TextBelowLogoGroupBox.TabStop = false;
			// 
			// m_BelowLogoTextBox
			// 
			resources.ApplyResources(this.m_BelowLogoTextBox, "m_BelowLogoTextBox");
			this.m_BelowLogoTextBox.Name = "m_BelowLogoTextBox";
			// 
			// m_BelowLogoFontSizeComboBox
			// 
			resources.ApplyResources(this.m_BelowLogoFontSizeComboBox, "m_BelowLogoFontSizeComboBox");
			this.m_BelowLogoFontSizeComboBox.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.m_BelowLogoFontSizeComboBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_BelowLogoFontSizeComboBox.Name = "m_BelowLogoFontSizeComboBox";
			this.m_BelowLogoFontSizeComboBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_BelowLogoFontSizeComboBox.ValueChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// m_BelowAlignmentComboBox
			// 
			resources.ApplyResources(this.m_BelowAlignmentComboBox, "m_BelowAlignmentComboBox");
			this.m_BelowAlignmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_BelowAlignmentComboBox.FormattingEnabled = true;
			this.m_BelowAlignmentComboBox.Items.AddRange(new object[] {
            resources.GetString("m_BelowAlignmentComboBox.Items"),
            resources.GetString("m_BelowAlignmentComboBox.Items1"),
            resources.GetString("m_BelowAlignmentComboBox.Items2")});
			this.m_BelowAlignmentComboBox.Name = "m_BelowAlignmentComboBox";
			this.m_BelowAlignmentComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// m_BelowLogoFontComboBox
			// 
			resources.ApplyResources(this.m_BelowLogoFontComboBox, "m_BelowLogoFontComboBox");
			this.m_BelowLogoFontComboBox.FormattingEnabled = true;
			this.m_BelowLogoFontComboBox.Name = "m_BelowLogoFontComboBox";
			this.m_BelowLogoFontComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// m_BelowLogoShowTextCheckBox
			// 
			resources.ApplyResources(this.m_BelowLogoShowTextCheckBox, "m_BelowLogoShowTextCheckBox");
			this.m_BelowLogoShowTextCheckBox.Name = "m_BelowLogoShowTextCheckBox";
			this.m_BelowLogoShowTextCheckBox.UseVisualStyleBackColor = true;
			this.m_BelowLogoShowTextCheckBox.CheckedChanged += new System.EventHandler(this.TextBelowLogo_CheckedChanged);
			// 
			// m_LogoPictureBox
			// 
			resources.ApplyResources(this.m_LogoPictureBox, "m_LogoPictureBox");
			this.m_LogoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_LogoPictureBox.Name = "m_LogoPictureBox";
			this.m_LogoPictureBox.TabStop = false;
			// 
			// m_TextAboveLogoGroupBox
			// 
			resources.ApplyResources(this.m_TextAboveLogoGroupBox, "m_TextAboveLogoGroupBox");
			this.m_TextAboveLogoGroupBox.Controls.Add(this.m_AboveLogoFontSizeComboBox);
			this.m_TextAboveLogoGroupBox.Controls.Add(this.label2);
			this.m_TextAboveLogoGroupBox.Controls.Add(this.m_AboveLogoAlignmentComboBox);
			this.m_TextAboveLogoGroupBox.Controls.Add(this.label13);
			this.m_TextAboveLogoGroupBox.Controls.Add(this.label12);
			this.m_TextAboveLogoGroupBox.Controls.Add(this.m_AboveLogoFontComboBox);
			this.m_TextAboveLogoGroupBox.Controls.Add(this.m_AboveLogoShowTextCheckBox);
			this.m_TextAboveLogoGroupBox.Name = "m_TextAboveLogoGroupBox";
			this.m_TextAboveLogoGroupBox.TabStop = false;
			// 
			// m_AboveLogoFontSizeComboBox
			// 
			resources.ApplyResources(this.m_AboveLogoFontSizeComboBox, "m_AboveLogoFontSizeComboBox");
			this.m_AboveLogoFontSizeComboBox.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.m_AboveLogoFontSizeComboBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_AboveLogoFontSizeComboBox.Name = "m_AboveLogoFontSizeComboBox";
			this.m_AboveLogoFontSizeComboBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_AboveLogoFontSizeComboBox.ValueChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_AboveLogoAlignmentComboBox
			// 
			resources.ApplyResources(this.m_AboveLogoAlignmentComboBox, "m_AboveLogoAlignmentComboBox");
			this.m_AboveLogoAlignmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_AboveLogoAlignmentComboBox.FormattingEnabled = true;
			this.m_AboveLogoAlignmentComboBox.Items.AddRange(new object[] {
            resources.GetString("m_AboveLogoAlignmentComboBox.Items"),
            resources.GetString("m_AboveLogoAlignmentComboBox.Items1"),
            resources.GetString("m_AboveLogoAlignmentComboBox.Items2")});
			this.m_AboveLogoAlignmentComboBox.Name = "m_AboveLogoAlignmentComboBox";
			this.m_AboveLogoAlignmentComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// m_AboveLogoFontComboBox
			// 
			resources.ApplyResources(this.m_AboveLogoFontComboBox, "m_AboveLogoFontComboBox");
			this.m_AboveLogoFontComboBox.FormattingEnabled = true;
			this.m_AboveLogoFontComboBox.Name = "m_AboveLogoFontComboBox";
			this.m_AboveLogoFontComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// m_AboveLogoShowTextCheckBox
			// 
			resources.ApplyResources(this.m_AboveLogoShowTextCheckBox, "m_AboveLogoShowTextCheckBox");
			this.m_AboveLogoShowTextCheckBox.Name = "m_AboveLogoShowTextCheckBox";
			this.m_AboveLogoShowTextCheckBox.UseVisualStyleBackColor = true;
			this.m_AboveLogoShowTextCheckBox.CheckedChanged += new System.EventHandler(this.TextAboveLogo_CheckedChanged);
			// 
			// m_OptionalLogoGroupBox
			// 
			resources.ApplyResources(this.m_OptionalLogoGroupBox, "m_OptionalLogoGroupBox");
			this.m_OptionalLogoGroupBox.Controls.Add(this.btnRemoveLogo);
			this.m_OptionalLogoGroupBox.Controls.Add(this.btnAddLogo);
			this.m_OptionalLogoGroupBox.Controls.Add(this.m_ShowLogoCheckBox);
			this.m_OptionalLogoGroupBox.Controls.Add(this.m_YLimitTextBox);
			this.m_OptionalLogoGroupBox.Controls.Add(this.label3);
			this.m_OptionalLogoGroupBox.Controls.Add(this.label10);
			this.m_OptionalLogoGroupBox.Controls.Add(this.m_LogoAlignmentCombo);
			this.m_OptionalLogoGroupBox.Controls.Add(this.label11);
			this.m_OptionalLogoGroupBox.Controls.Add(this.m_XLimitTextBox);
			this.m_OptionalLogoGroupBox.Controls.Add(this.label8);
			this.m_OptionalLogoGroupBox.Controls.Add(this.label9);
			this.m_OptionalLogoGroupBox.Controls.Add(this.m_LimitLogoSizeGroupBox);
			this.m_OptionalLogoGroupBox.Name = "m_OptionalLogoGroupBox";
			this.m_OptionalLogoGroupBox.TabStop = false;
			// 
			// btnRemoveLogo
			// 
			resources.ApplyResources(this.btnRemoveLogo, "btnRemoveLogo");
			this.btnRemoveLogo.Name = "btnRemoveLogo";
			this.btnRemoveLogo.UseVisualStyleBackColor = true;
			this.btnRemoveLogo.Click += new System.EventHandler(this.OnRemoveLogo_Click);
			// 
			// btnAddLogo
			// 
			resources.ApplyResources(this.btnAddLogo, "btnAddLogo");
			this.btnAddLogo.Name = "btnAddLogo";
			this.btnAddLogo.UseVisualStyleBackColor = true;
			this.btnAddLogo.Click += new System.EventHandler(this.AddLogoButton_Click);
			// 
			// m_ShowLogoCheckBox
			// 
			resources.ApplyResources(this.m_ShowLogoCheckBox, "m_ShowLogoCheckBox");
			this.m_ShowLogoCheckBox.Name = "m_ShowLogoCheckBox";
			this.m_ShowLogoCheckBox.UseVisualStyleBackColor = true;
			this.m_ShowLogoCheckBox.CheckedChanged += new System.EventHandler(this.ShowLogo_CheckedChanged);
			// 
			// m_YLimitTextBox
			// 
			this.m_YLimitTextBox.AllowSpace = false;
			resources.ApplyResources(this.m_YLimitTextBox, "m_YLimitTextBox");
			this.m_YLimitTextBox.Name = "m_YLimitTextBox";
			this.m_YLimitTextBox.TextChanged += new System.EventHandler(this.YLimitTextBox_TextChanged);
			this.m_YLimitTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextRestriction_KeyPress);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// m_LogoAlignmentCombo
			// 
			resources.ApplyResources(this.m_LogoAlignmentCombo, "m_LogoAlignmentCombo");
			this.m_LogoAlignmentCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_LogoAlignmentCombo.FormattingEnabled = true;
			this.m_LogoAlignmentCombo.Items.AddRange(new object[] {
            resources.GetString("m_LogoAlignmentCombo.Items"),
            resources.GetString("m_LogoAlignmentCombo.Items1"),
            resources.GetString("m_LogoAlignmentCombo.Items2")});
			this.m_LogoAlignmentCombo.Name = "m_LogoAlignmentCombo";
			this.m_LogoAlignmentCombo.SelectedIndexChanged += new System.EventHandler(this.ControlsData_Changed);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// m_XLimitTextBox
			// 
			this.m_XLimitTextBox.AllowSpace = false;
			resources.ApplyResources(this.m_XLimitTextBox, "m_XLimitTextBox");
			this.m_XLimitTextBox.Name = "m_XLimitTextBox";
			this.m_XLimitTextBox.TextChanged += new System.EventHandler(this.OnXLimitTextBox_TextChanged);
			this.m_XLimitTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextRestriction_KeyPress);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// m_LimitLogoSizeGroupBox
			// 
			resources.ApplyResources(this.m_LimitLogoSizeGroupBox, "m_LimitLogoSizeGroupBox");
			this.m_LimitLogoSizeGroupBox.Controls.Add(this.m_LimitSizeLabel);
			this.m_LimitLogoSizeGroupBox.Controls.Add(this.m_MaintainRatioCheckBox);
			this.m_LimitLogoSizeGroupBox.Name = "m_LimitLogoSizeGroupBox";
			this.m_LimitLogoSizeGroupBox.TabStop = false;
			// 
			// m_LimitSizeLabel
			// 
			resources.ApplyResources(this.m_LimitSizeLabel, "m_LimitSizeLabel");
			this.m_LimitSizeLabel.Name = "m_LimitSizeLabel";
			// 
			// m_MaintainRatioCheckBox
			// 
			resources.ApplyResources(this.m_MaintainRatioCheckBox, "m_MaintainRatioCheckBox");
			this.m_MaintainRatioCheckBox.Name = "m_MaintainRatioCheckBox";
			this.m_MaintainRatioCheckBox.UseVisualStyleBackColor = true;
			this.m_MaintainRatioCheckBox.CheckedChanged += new System.EventHandler(this.OnPreserveRatio_CheckedChanged);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Checked = true;
			this.toolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpenFile,
            this.menuSaveFileAs});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// menuOpenFile
			// 
			this.menuOpenFile.Name = "menuOpenFile";
			resources.ApplyResources(this.menuOpenFile, "menuOpenFile");
			this.menuOpenFile.Click += new System.EventHandler(this.OpenFileMenu_Click);
			// 
			// menuSaveFileAs
			// 
			this.menuSaveFileAs.Name = "menuSaveFileAs";
			resources.ApplyResources(this.menuSaveFileAs, "menuSaveFileAs");
			this.menuSaveFileAs.Click += new System.EventHandler(this.SaveFileAsMenu_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDefaultValue});
			resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			// 
			// menuItemDefaultValue
			// 
			this.menuItemDefaultValue.Name = "menuItemDefaultValue";
			resources.ApplyResources(this.menuItemDefaultValue, "menuItemDefaultValue");
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.settingsToolStripMenuItem});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			// 
			// ReportSettings
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TabsPlaceHolderPanel);
			this.Controls.Add(this.panelControlButtons);
			this.Controls.Add(this.menuStrip1);
			this.MinimizeBox = false;
			this.Name = "ReportSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.ReportSettings_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportSettings_Closing);
			this.panelControlButtons.ResumeLayout(false);
			this.TabsPlaceHolderPanel.ResumeLayout(false);
			this.m_TabControl.ResumeLayout(false);
			this.tabFieldsSetting.ResumeLayout(false);
			this.tabFieldsSetting.PerformLayout();
			this.m_FieldsDataGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._ComboValuesGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._FieldsJanusGrid)).EndInit();
			this.m_FieldsGroupBox.ResumeLayout(false);
			this.tabOrganizationLogo.ResumeLayout(false);
			this.tabOrganizationLogo.PerformLayout();
			this.m_TextBelowLogoGroupBox.ResumeLayout(false);
			this.m_TextBelowLogoGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_BelowLogoFontSizeComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_LogoPictureBox)).EndInit();
			this.m_TextAboveLogoGroupBox.ResumeLayout(false);
			this.m_TextAboveLogoGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_AboveLogoFontSizeComboBox)).EndInit();
			this.m_OptionalLogoGroupBox.ResumeLayout(false);
			this.m_OptionalLogoGroupBox.PerformLayout();
			this.m_LimitLogoSizeGroupBox.ResumeLayout(false);
			this.m_LimitLogoSizeGroupBox.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
        #endregion // Ctors and Dtors

		#region Methods

		#region Initializing members

		#region InitLogoSettings
		/// <summary>
		/// Replaces the container's logo wrapper with the one loaded from the file, then copies it
		/// into the controls.
		/// </summary>
		private void InitLogoSettings(string file)
		{
			// A missing or unnamed file leaves the current logo settings unchanged.
			if (string.IsNullOrEmpty(file))
				return;

			if (!System.IO.File.Exists(file))
				return;

			// If LoadLogo returns null, the container holds null and InitLogoData returns at once.
			SectWrapContainer.LogoSectWrapper = ReportManager.XmlSettings.LoadLogo(file);

			InitLogoData(SectWrapContainer.LogoSectWrapper);
		}

		/// <summary>
		/// Setting each control raises its change event, so ControlsData_Changed marks the form
		/// changed. After construction, ReportSettings_Shown clears that flag again.
		/// </summary>
		private void InitLogoData(ReportManager.ReportParsers.LogoSectWrapper lsw)
		{
			if (null == lsw)
				return;

			m_AboveLogoShowTextCheckBox.Checked			= lsw.ShowTextAboveLogo;
			// SelectedIndex must fall in 0..2 for the three alignment items. A value outside that
			// range throws.
			m_AboveLogoAlignmentComboBox.SelectedIndex	= (int) lsw.AboveLogoTextAlignment;
			m_AboveLogoTextBox.Text						= lsw.TextAboveLogo;
			m_AboveLogoFontComboBox.Text				= lsw.AboveLogoFontName;
			// The font size spinners accept 1 to 50. A stored size outside that range throws.
			m_AboveLogoFontSizeComboBox.Value			= lsw.AboveLogoFontSize;
			m_ShowLogoCheckBox.Checked					= lsw.ShowLogo;						
			// The logo alignment combo uses the same 0..2 index mapping as the text alignment
			// combos.
			m_LogoAlignmentCombo.SelectedIndex			= (int) lsw.LogoAlignment;
			// Whatever image the wrapper holds is shown. Null leaves the box empty, which
			// ModifyToolStripItemsLogoGroup treats as no logo.
			m_LogoPictureBox.Image						= lsw.LogoImage;					
			m_XLimitTextBox.Text						= lsw.LogoWidth.ToString();			
			m_YLimitTextBox.Text						= lsw.LogoHeight.ToString();		
			// Once Initialized is true, if this turns ratio on while its checkbox is enabled,
			// OnPreserveRatio_CheckedChanged derives the height from the loaded width.
			m_MaintainRatioCheckBox.Checked				= lsw.PreserveRatio;				
			m_BelowLogoShowTextCheckBox.Checked			= lsw.ShowTextBelowLogo;			
			m_BelowAlignmentComboBox.SelectedIndex		= (int) lsw.BelowLogoTextAlignment;	
			m_BelowLogoTextBox.Text						= lsw.TextBelowLogo;				
			m_BelowLogoFontComboBox.Text				= lsw.BelowLogoFontName;			
			m_BelowLogoFontSizeComboBox.Value			= lsw.BelowLogoFontSize;

			// CheckedChanged fires only on a change, so enable states are re-synced here
			// explicitly.
			ModifyToolStripItemsLogoTab();
		}

		#endregion // InitLogoSettings & InitLogoData

		#region UpdateRatioXY
		/// <summary>
		/// Recomputes one size limit from the other using the picture box's height-to-width ratio.
		/// With _bUpdateX true, X is derived from Y; otherwise Y is derived from X. For example,
		/// with a box 100 wide and 50 high, Y 40 gives X 40 / 0.5 = 80, and X 80 gives Y 80 * 0.5 =
		/// 40. The results are truncated to int.
		/// </summary>
		private void UpdateRatioXY(bool _bUpdateX)
		{
			// Writing one text box fires the other box's TextChanged, which calls back in here.
			// This flag stops the two boxes from updating each other endlessly.
			if (m_bUpdateRatioEdit)
				return;

			if (!m_MaintainRatioCheckBox.Checked)
				return;

			try
			{
				// Set before either box is written, so the TextChanged handler that runs during
				// the write returns without rescaling.
				m_bUpdateRatioEdit = true;
				double	dl, dh;

				if (_bUpdateX)
				{
					// A zero height maps straight to a zero width, without using the ratio.
					if (0 == m_YLimitTextBox.IntValue)
					{
						m_XLimitTextBox.Text = "0";
						return;
					}

					// With a box 120 wide and 90 high, the ratio is 0.75. A height of 50 gives
					// 66.67, which is written as 66.
					dl = m_YLimitTextBox.IntValue / ((double) m_LogoPictureBox.Height / (double) m_LogoPictureBox.Width);
					m_XLimitTextBox.Text = ((int) dl).ToString();
				}
				else
				{
					if (0 == m_XLimitTextBox.IntValue)
					{
						m_YLimitTextBox.Text = "0";
						return;
					}

					// With the same 120 by 90 box, a width of 66 gives 49.5, which is written as
					// 49. A round trip can therefore drift by one.
					dh = m_XLimitTextBox.IntValue * ((double) m_LogoPictureBox.Height / (double) m_LogoPictureBox.Width);
					m_YLimitTextBox.Text = ((int) dh).ToString();
				}
			}
			catch(System.Exception)
			{ }
			finally
			{
				// Cleared in finally so the early returns on a zero value don't leave the guard
				// stuck on.
				m_bUpdateRatioEdit = false;
			}
		}
		#endregion //UpdateRatioXY
		
		#region FetchLogoItems

		/// <summary>
		/// Overwrites every property of the container's LogoSectWrapper from the controls. It
		/// always returns true, so a failure shows only as an exception, which ApplySettings
		/// catches.
		/// </summary>
		bool FetchLogoItems()
		{
			SectWrapContainer.LogoSectWrapper.ShowTextAboveLogo			= m_AboveLogoShowTextCheckBox.Checked;
			// An alignment combo with no selection gives -1, which is cast as is.
			SectWrapContainer.LogoSectWrapper.AboveLogoTextAlignment	= (ReportManager.ReportParsers.eDivAlign) m_AboveLogoAlignmentComboBox.SelectedIndex;
			SectWrapContainer.LogoSectWrapper.TextAboveLogo				= m_AboveLogoTextBox.Text;
			SectWrapContainer.LogoSectWrapper.AboveLogoFontName			= m_AboveLogoFontComboBox.Text;
			// The spinner's decimal value is cast to int, dropping any fraction.
			SectWrapContainer.LogoSectWrapper.AboveLogoFontSize			= (int) m_AboveLogoFontSizeComboBox.Value;
			// The logo is stored as shown only when an image is actually loaded.
			SectWrapContainer.LogoSectWrapper.ShowLogo					= m_ShowLogoCheckBox.Checked && !(null == m_LogoPictureBox.Image) ? true : false;
			SectWrapContainer.LogoSectWrapper.LogoAlignment				= (ReportManager.ReportParsers.eDivAlign) m_LogoAlignmentCombo.SelectedIndex;
			// The image is kept in the wrapper even when ShowLogo comes out false.
			SectWrapContainer.LogoSectWrapper.LogoImage					= m_LogoPictureBox.Image;
			// Each size box's IntValue is stored as is. After OnRemoveLogo_Click, both are 0.
			SectWrapContainer.LogoSectWrapper.LogoWidth					= m_XLimitTextBox.IntValue;
			SectWrapContainer.LogoSectWrapper.LogoHeight				= m_YLimitTextBox.IntValue;
			SectWrapContainer.LogoSectWrapper.PreserveRatio				= m_MaintainRatioCheckBox.Checked;
			SectWrapContainer.LogoSectWrapper.ShowTextBelowLogo			= m_BelowLogoShowTextCheckBox.Checked;
			SectWrapContainer.LogoSectWrapper.BelowLogoTextAlignment	= (ReportManager.ReportParsers.eDivAlign) m_BelowAlignmentComboBox.SelectedIndex;
			SectWrapContainer.LogoSectWrapper.TextBelowLogo				= m_BelowLogoTextBox.Text;
			SectWrapContainer.LogoSectWrapper.BelowLogoFontName			= m_BelowLogoFontComboBox.Text;
			SectWrapContainer.LogoSectWrapper.BelowLogoFontSize			= (int) m_BelowLogoFontSizeComboBox.Value;

			return true;
		}
		#endregion // FetchLogoItems
		
		#endregion // Initializing members

		#region ModifyToolStripItemsLogo

		/// <summary>
		/// Re-applies the enable states of the above-text, below-text and logo groups from their
		/// checkboxes. It runs after loading and when a tab other than the first is selected.
		/// </summary>
		private void ModifyToolStripItemsLogoTab()
		{
			// The handlers ignore their arguments, so null is passed.
			TextBelowLogo_CheckedChanged(null, null);
			TextAboveLogo_CheckedChanged(null, null);
			ShowLogo_CheckedChanged(null, null);
		}

		/// <summary>
		/// Show checked with no image enables only Add Logo. Show checked with an image enables
		/// every logo control except Add. Show unchecked disables them all and, when there is no
		/// image, also clears the ratio box.
		/// </summary>
		private void ModifyToolStripItemsLogoGroup()
		{
			btnAddLogo.Enabled				=
			btnRemoveLogo.Enabled			=
			m_XLimitTextBox.Enabled			=
			m_YLimitTextBox.Enabled			=
			m_LogoPictureBox.Enabled		=
			m_LogoAlignmentCombo.Enabled	=
			m_MaintainRatioCheckBox.Enabled	= m_ShowLogoCheckBox.Checked && !(null == m_LogoPictureBox.Image) ? true : false;

			// Add Logo is enabled only when the logo is shown and no image is loaded yet. This
			// overrides the value from the chained assignment above.
			bool bAddLogo = m_ShowLogoCheckBox.Checked && null == m_LogoPictureBox.Image ? true :false;
			this.btnAddLogo.Enabled = bAddLogo;
			
			// With the logo hidden and no image, the keep-ratio option is turned off.
			if (!m_ShowLogoCheckBox.Checked && m_LogoPictureBox.Image == null)
			{
				// Unchecking raises OnPreserveRatio_CheckedChanged, which returns because the
				// chained assignment above has just disabled the checkbox.
				m_MaintainRatioCheckBox.Checked = false;
			}





		}


		#endregion // ModifyToolStripItemsLogo

		#endregion // Methods

		#region Fetching & Populating Data

		#region ShowMessage
		/// <summary>
		/// Shows an OK message box with the application title and the given icon.
		/// </summary>
		private void ShowMessage(string message, System.Windows.Forms.MessageBoxIcon icon)
		{
			// An empty message shows nothing.
			if (string.IsNullOrEmpty(message))
				return;

			System.Windows.Forms.MessageBox.Show(message, ContentManager.Configuration.AppConfig.Title, System.Windows.Forms.MessageBoxButtons.OK, icon);
		}
		#endregion // ShowMessage

		#region ApplySettings

		/// <summary>
		/// Only errors from collecting the values are caught here. An exception from Save reaches
		/// the caller. An empty file name saves to the user file.
		/// </summary>
		bool ApplySettings(string _strFileName)
		{
			try
			{
				// Logo values are collected before the fields are validated. A validation failure
				// shows its own message and returns false.
				if (!FetchLogoItems() || !FetchFieldsItems())
					return false;
			}
			catch (System.Exception _e)
			{
				#region MyRegion
				Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + _e.Message + "\r\nStackTrace:\r\n" + _e.StackTrace);
				System.Windows.Forms.MessageBox.Show(Localization.Properties.Resources.g_strCantSaveSettings + " " + _e.Message, ContentManager.Configuration.AppConfig.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);	
				return false;
				#endregion
			}
			// Save As passes its chosen path. OK and Apply pass an empty string and so write the
			// user settings file, the same file the constructor loaded.
			if (string.IsNullOrEmpty(_strFileName))
				ReportManager.XmlSettings.Save(ReportManager.FileSettings.User.FullName, SectWrapContainer);
			else
				ReportManager.XmlSettings.Save(_strFileName, SectWrapContainer);

			return true;
		}

		#endregion // ApplySettings

		#region TabControl_SelectedIndexChanged
		/// <summary>
		/// Re-syncs the enable states of the tab that is now selected.
		/// </summary>
		private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ModifyToolStripItems();
		}

		private void ModifyToolStripItems()
		{
			// Tab 0 is the fields tab. Any other tab is treated as the logo tab.
			if (0 == m_TabControl.SelectedIndex)
			{
				ModifyToolStripItemsFields();
				return;
			}

			ModifyToolStripItemsLogoTab();
		}
		#endregion

		#region OkButton_Click
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if (!ApplySettings(""))
				return;
            // DialogResult is set only after a successful save, so a validation failure keeps the
            // dialog open.
            DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		#endregion
		
		#region ApplyButton_Click
		/// <summary>
		/// Saves to the user file and keeps the form open. The changed flag is cleared only when
		/// ApplySettings returns true, so a validation failure still prompts on close.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			if (ApplySettings(""))
				SaveRequired = false;
		}
		#endregion

		#region SaveFileAsMenu_Click
		/// <summary>
		/// Exports the current settings to a chosen file. The user file is left alone and
		/// SaveRequired keeps its value, so a later close can still prompt.
		/// </summary>
		private void SaveFileAsMenu_Click(object sender, System.EventArgs e)
		{
			if (UFSfFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			try
			{
				string _strFilePath = UFSfFileDialog.FileName;
				// A name with no extension gets ".ufsf" appended. For example, "report" becomes
				// "report.ufsf", while "report.xml" is kept.
				if (string.IsNullOrEmpty(System.IO.Path.GetExtension(UFSfFileDialog.FileName)))
					_strFilePath += ".ufsf";

				// The boolean result is ignored. A validation failure has already shown its own
				// message.
				ApplySettings(_strFilePath);
			}
			catch(System.Exception _e)
			{
				#region MyRegion
				Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + _e.Message + "\r\nStackTrace:\r\n" + _e.StackTrace);
				System.Windows.Forms.MessageBox.Show(string.Format(Localization.Properties.Resources.g_strCouldntExportSettingsDueTo, _e.Message), ContentManager.Configuration.AppConfig.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				#endregion
			}
		}
		#endregion

		#region OpenFileMenu_Click
		/// <summary>
		/// Imports fields and logo from a chosen file into the form. Nothing is written until OK,
		/// Apply or Save As.
		/// </summary>
		private void OpenFileMenu_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog OPFile = new System.Windows.Forms.OpenFileDialog();
			OPFile.Title	= Localization.Properties.Resources.g_strOpenUFSFDlgTitle;
			OPFile.Filter	= Localization.Properties.Resources.g_strUFSFFilter;
			// Cancelling the picker disposes it and leaves the settings as they were.
			if (System.Windows.Forms.DialogResult.OK != OPFile.ShowDialog())
			{
				OPFile.Dispose();
				OPFile = null;
				return;
			}

			try
			{
				#region BigTry
				// Fields are loaded before the logo. If loading the fields throws, the logo
				// settings are not loaded.
				InitFieldsSettings(OPFile.FileName);
				InitLogoSettings(OPFile.FileName);
				#endregion
			}
			catch (System.Exception _e)
			{
				#region MyRegion
				Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + _e.Message + "\r\nStackTrace:\r\n" + _e.StackTrace);
				ShowMessage(string.Format(Localization.Properties.Resources.g_strCouldntImportSettingsDueTo, _e.Message), System.Windows.Forms.MessageBoxIcon.Error);
				#endregion
			}
			finally
			{
				OPFile.Dispose();
				OPFile = null;
			}
			// Marked as changed even when the import failed, so closing will prompt.
			SaveRequired = true;
		}
		#endregion

		#region RestoreDefaultButton_Click
		private void RestoreDefaultButton_Click(object sender, System.EventArgs e)
		{
			// Only the title and fields are reset from the system file. The logo settings stay as
			// they are.
			InitFieldsSettings(ReportManager.FileSettings.System.FullName);
			SaveRequired = true;
		}
		#endregion

		#region ReportSettings_Closing
		private void ReportSettings_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Prompts only when there are unsaved changes and the user closed the form.
			if (!SaveRequired || System.Windows.Forms.CloseReason.UserClosing != e.CloseReason)
				return;			

			// Yes saves as OK does, No closes without saving, and Cancel keeps the form open.
			System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(Localization.Properties.Resources.g_strDoYouWantToSaveChanges, ContentManager.Configuration.AppConfig.Title, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
			if (System.Windows.Forms.DialogResult.Yes == dr)
			{
				#region MyRegion
				OkButton_Click(null, null);
				// A failed save keeps the form open, with the edits.
				e.Cancel = System.Windows.Forms.DialogResult.OK != DialogResult;
				#endregion
			}
			else if (System.Windows.Forms.DialogResult.Cancel == dr)
			{
				#region MyRegion
				e.Cancel = true;
				#endregion
			}
		}
		#endregion

		#endregion // Fetching & Populating Data

		#region UI Event Dispatchers

		#region ControlsData_Changed

		/// <summary>
		/// Shared by the font, size and alignment controls. It only marks the form as changed.
		/// </summary>
		void ControlsData_Changed(object sender, System.EventArgs e)
		{
			SaveRequired = true;
		}

		#endregion // ControlsData_Changed

		#region ReportSettings_Shown

		void ReportSettings_Shown(object sender, System.EventArgs e)
		{
			// Loading the controls fires ControlsData_Changed, so the changed flag is cleared once
			// the form is shown.
			SaveRequired = false;
		}

		#endregion // ReportSettings_Show

		#region TextAboveLogo_CheckedChanged
		/// <summary>
		/// Enables the above-logo text, font, size and alignment controls only while their show
		/// checkbox is checked. ModifyToolStripItemsLogoTab also calls it directly with null
		/// arguments.
		/// </summary>
		private void TextAboveLogo_CheckedChanged(object sender, System.EventArgs e)
		{
			m_AboveLogoAlignmentComboBox.Enabled =
				m_AboveLogoFontComboBox.Enabled =
				m_AboveLogoFontSizeComboBox.Enabled =
				m_AboveLogoTextBox.Enabled = m_AboveLogoShowTextCheckBox.Checked;
		}

		/// <summary>
		/// Same rule for the below-logo controls and their show checkbox.
		/// </summary>
		private void TextBelowLogo_CheckedChanged(object sender, System.EventArgs e)
		{
			m_BelowAlignmentComboBox.Enabled =
				m_BelowLogoFontComboBox.Enabled =
				m_BelowLogoFontSizeComboBox.Enabled =
				m_BelowLogoTextBox.Enabled = m_BelowLogoShowTextCheckBox.Checked;
		}
		#endregion // TextAboveLogo_CheckedChanged

		#region Logo UI Event Dispatchers with Data Initialization

		#region AddLogoButton_Click
		/// <summary>
		/// Loads an image file into the picture box and fills the size boxes with its pixel size.
		/// That size is reduced by LimitLogoSize when either side exceeds MaxSizeAllowed.
		/// </summary>
		private void AddLogoButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (ofdBrowseLogo.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return;

				// A Bitmap built from a file path keeps that file locked until the image is
				// disposed.
				m_LogoPictureBox.Image = new System.Drawing.Bitmap(ofdBrowseLogo.FileName);

				#region AddLogoButton_Click
				{
					// Ratio is turned off before the size boxes are written, so setting X doesn't
					// overwrite Y from the picture box ratio.
					m_MaintainRatioCheckBox.Checked = false;
					// Read from the bitmap itself, not the picture box, so these are the image's
					// pixel dimensions.
					int _nWidth		= m_LogoPictureBox.Image.Width;
					int _nHeight	= m_LogoPictureBox.Image.Height;

					// Only the width and height limits are reduced here. The loaded bitmap itself
					// is kept at full size.
					if (ReportManager.ReportParsers.LogoSectWrapper.MaxSizeAllowed < _nWidth || ReportManager.ReportParsers.LogoSectWrapper.MaxSizeAllowed < _nHeight)
					{
						ShowMessage(Localization.Properties.Resources.g_strLogoWasResized, System.Windows.Forms.MessageBoxIcon.Warning);
						ReportManager.ReportParsers.LogoSectWrapper.LimitLogoSize(m_LogoPictureBox.Image.Width, m_LogoPictureBox.Image.Height, out _nWidth, out _nHeight);
					}

					// Ratio was unchecked above, so these writes only mark the form changed, and
					// each box keeps its own value.
					m_XLimitTextBox.Text = _nWidth.ToString();
					m_YLimitTextBox.Text = _nHeight.ToString();
				}
				#endregion
			}
			catch(System.Exception _e)
			{
				#region MyRegion
				Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + _e.Message + "\r\nStackTrace:\r\n" + _e.StackTrace);
				System.Windows.Forms.MessageBox.Show(string.Format(Localization.Properties.Resources.g_strLogoImportingFailed, _e.Message), Localization.Properties.Resources.g_strLogoImportingFailed, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
				#endregion
			}
			// Reached only after a successful load. A cancelled pick returns inside the try, and a
			// failure returns from the catch.
			btnAddLogo.Enabled				= false;
			btnRemoveLogo.Enabled			= m_YLimitTextBox.Enabled	= m_XLimitTextBox.Enabled			= m_LogoAlignmentCombo.Enabled		= m_MaintainRatioCheckBox.Enabled	= true;
			
			SaveRequired = true;
		}
		#endregion //AddLogoButton_Click

		#region OnRemoveLogo_Click
		/// <summary>
		/// Drops the logo image and resets the alignment and both size limits, then turns Show Logo
		/// and ratio off.
		/// </summary>
		private void OnRemoveLogo_Click(object sender, System.EventArgs e)
		{
			if (null != m_LogoPictureBox.Image)
			{
				// The image is disposed before it is dropped, so its GDI+ resources and any file
				// lock are released now.
				m_LogoPictureBox.Image.Dispose();
				m_LogoPictureBox.Image = null;
			}

			// The three alignment items stand in the order of eDivAlign.
			m_LogoAlignmentCombo.SelectedIndex = (int) ReportManager.ReportParsers.eDivAlign.Center;

			// The chained write sets X first. With ratio on, X's handler already sets Y to "0"
			// through the zero case in UpdateRatioXY.
			m_YLimitTextBox.Text = m_XLimitTextBox.Text = "0";
			btnAddLogo.Enabled				= true;
			m_YLimitTextBox.Enabled			=
				m_XLimitTextBox.Enabled				=
				btnRemoveLogo.Enabled			=
				m_LogoAlignmentCombo.Enabled	=
				m_MaintainRatioCheckBox.Enabled	= false;	
			// When Show Logo was checked, unchecking it runs ModifyToolStripItemsLogoGroup. That
			// overrides the enable states set just above, and Add stays disabled until Show Logo
			// is checked again.
			m_ShowLogoCheckBox.Checked		= m_MaintainRatioCheckBox.Checked = false;

			SaveRequired = true;
		}
		#endregion //OnRemoveLogo_Click

		#region ShowLogo_CheckedChanged
		/// <summary>
		/// ModifyToolStripItemsLogoTab also calls this directly with null arguments.
		/// </summary>
		private void ShowLogo_CheckedChanged(object sender, System.EventArgs e)
		{
			ModifyToolStripItemsLogoGroup();
		}
		#endregion ShowLogo_CheckedChanged

		#region OnPreserveRatio_CheckedChanged
		private void OnPreserveRatio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignored during load and when the checkbox is disabled, because
			// ModifyToolStripItemsLogoGroup can uncheck it then. Checking it derives Y from X.
			if (!Initialized || !m_MaintainRatioCheckBox.Enabled)
				return;

			if (m_MaintainRatioCheckBox.Checked)
				UpdateRatioXY(false);
		}
		#endregion //OnPreserveRatio_CheckedChanged

		#region OnXLimitTextBox_TextChanged
		/// <summary>
		/// Runs on every change to the width box, whether typed or written by code.
		/// </summary>
		private void OnXLimitTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!Initialized)
				return;

			// An emptied box is reset to "0". That re-enters this handler once with non-empty
			// text.
			if (string.IsNullOrEmpty(m_XLimitTextBox.Text))
				m_XLimitTextBox.Text = "0";

			// With ratio on, the height follows the new width.
			if (m_MaintainRatioCheckBox.Checked)
				UpdateRatioXY(false);

			SaveRequired = true;
		}
		#endregion //OnXLimitTextBox_TextChanged

		#region YLimitTextBox_TextChanged
		/// <summary>
		/// Runs on every change to the height box, whether typed or written by code.
		/// </summary>
		private void YLimitTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (!Initialized)
				return;
		
			if (string.IsNullOrEmpty(m_YLimitTextBox.Text))
				m_YLimitTextBox.Text = "0";

			// With ratio on, the width follows the new height.
			if (m_MaintainRatioCheckBox.Checked)
				UpdateRatioXY(true);

			SaveRequired = true;
		}
		#endregion //YLimitTextBox_TextChanged

		#region OnTextRestriction_KeyPress
		/// <summary>
		/// Shared by both size boxes.
		/// </summary>
		private void OnTextRestriction_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and control characters such as Backspace get through.
			if (!System.Char.IsDigit(e.KeyChar) && !System.Char.IsControl(e.KeyChar))
			{
				e.Handled = true;
				return;
			}
			// An accepted key counts as an edit even before TextChanged runs.
			SaveRequired = true;
		}
		#endregion //OnTextRestriction_KeyPress

		#endregion //END OF: Logo UI Event Dispatchers

		#region FieldSection UI Event Dispatchers

		#region AddButton_Click
		/// <summary>
		/// Appends an empty FieldSection to the bound list and selects its row.
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e)
		{
			SectWrapContainer.FieldSectWrapper.Add(new ReportManager.ReportParsers.FieldSection());
			_FieldsJanusGrid.SelectedItems.Clear();
			// The new section is appended, so it shows up as the last row.
			_FieldsJanusGrid.SelectedItems.Add(_FieldsJanusGrid.RowCount - 1);
			// Refreshes the move and delete buttons, which depend on there being rows.
			ModifyToolStripItemsFields();
			SaveRequired = true;
		}
		#endregion //AddButton_Click

		#region DeleteButton_Click
		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			// Only a single selected field can be deleted.
			if (null == _FieldsJanusGrid.SelectedItems || 1 != _FieldsJanusGrid.SelectedItems.Count)
				return;

			Janus.Windows.GridEX.GridEXRow _row = _FieldsJanusGrid.SelectedItems[0].GetRow();
			if (null == _row)
				return;
			
			ReportManager.ReportParsers.FieldSection _section = _row.DataRow as ReportManager.ReportParsers.FieldSection;
			if (null == _section)
				return;

			// The section is removed from the list the grid is bound to, so its row disappears.
			SectWrapContainer.FieldSectWrapper.Remove(_section);
			
			// With no rows left, selection change won't rebind the value grid, so it is cleared
			// here.
			if (_FieldsJanusGrid.RowCount == 0)
				ResetComboValuesGrid();
		
			ModifyToolStripItemsFields();
			SaveRequired = true;
		}
		#endregion //DeleteButton_Click

		#region FieldsGrid_SelectionChanged
		/// <summary>
		/// Each selection change runs InitComboValuesGrid on the first selected field, so selecting
		/// a combo field also clears its Mandatory and Info.
		/// </summary>
		private void FieldsGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			if (null != _FieldsJanusGrid.SelectedItems && 0 < _FieldsJanusGrid.SelectedItems.Count)
				InitComboValuesGrid(_FieldsJanusGrid.SelectedItems[0].GetRow().DataRow as ReportManager.ReportParsers.FieldSection);
		}
		#endregion //FieldsGrid_SelectionChanged

		#region FieldsGrid_ButtonMoveUp
		private void FieldsGrid_ButtonMoveUp(object sender, System.EventArgs e)
		{
			MoveRow(true);
			SaveRequired = true;
		}
		#endregion //FieldsGrid_ButtonMoveUp
		
		#region FieldsGrid_ButtonMoveDown
		private void FieldsGrid_ButtonMoveDown(object sender, System.EventArgs e)
		{
			MoveRow(false);
			SaveRequired = true;
		}

		/// <summary>
		/// Moves the single selected field one place within the bound list, then reselects it at
		/// its new row.
		/// </summary>
		private void MoveRow(bool up)
		{
			if (1 != _FieldsJanusGrid.SelectedItems.Count)
				return;

			ReportManager.ReportParsers.FieldSection _section = _FieldsJanusGrid.SelectedItems[0].GetRow().DataRow as ReportManager.ReportParsers.FieldSection;
			if (null == _section)
				return;

			int _index = SectWrapContainer.FieldSectWrapper.IndexOf(_section);
			// The first row can't move up and the last can't move down.
			if ((up && _index == 0) || (!up && _index == SectWrapContainer.FieldSectWrapper.Count - 1))
				return;

			SectWrapContainer.FieldSectWrapper.Remove(_section);
			// Removing first shifts the later indexes down, so index ± 1 lands next to the old
			// neighbour. For example, moving B down in A B C D removes it, giving A C D, and
			// inserts it at 2, giving A C B D.
			SectWrapContainer.FieldSectWrapper.Insert(_index + (up ? -1 : 1), _section);
			_FieldsJanusGrid.SelectedItems.Clear();
			
			try
			{
				// Looks up the moved section's row again, since its index changed. If that lookup
				// throws, the last row is selected instead.
				_FieldsJanusGrid.SelectedItems.Add(_FieldsJanusGrid.GetRow(_section).RowIndex);
			}
			catch
			{
				#region Fail to move
				_FieldsJanusGrid.SelectedItems.Add(_FieldsJanusGrid.RowCount - 1);
				#endregion
			}
		}
		#endregion //FieldsGrid_ButtonMoveDown

		#region FieldsGrid_ColumnButtonClick
		/// <summary>
		/// Opens the text editor on the selected field's Info and writes the result into the
		/// section. Cancel rolls back the row edit.
		/// </summary>
		private void FieldsGrid_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			if (0 == _FieldsJanusGrid.SelectedItems.Count)
				return;

			//no rich text editing for a missing section or a combo field
			ReportManager.ReportParsers.FieldSection _section = _FieldsJanusGrid.SelectedItems[0].GetRow().DataRow as ReportManager.ReportParsers.FieldSection;
			if (null == _section || ReportManager.ReportParsers.FieldType.Combo == _section.Type)
				return;

			// Commits any pending cell edit so the editor opens with the current Info text.
			_FieldsJanusGrid.UpdateData();
			_FieldsJanusGrid.SelectedItems[0].GetRow().BeginEdit();
			EditBoxForm eBoxForm = new EditBoxForm(_section.Info, false);
			if (System.Windows.Forms.DialogResult.OK == eBoxForm.ShowDialog())
			{
				_section.Info = eBoxForm.m_TextBox.Text;
				_FieldsJanusGrid.SelectedItems[0].GetRow().EndEdit();
			}
			else
				_FieldsJanusGrid.SelectedItems[0].GetRow().CancelEdit();
			// The editor is disposed only after its text has been read.
			eBoxForm.Dispose();
		}
		#endregion //FieldsGrid_ColumnButtonClick
		
		#region FieldsGrid_OnEditingCell
		/// <summary>
		/// Runs before a cell enters edit mode. Setting Cancel keeps the cell read-only for that
		/// attempt.
		/// </summary>
		private void FieldsGrid_OnEditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			Janus.Windows.GridEX.GridEXRow _row = _FieldsJanusGrid.CurrentRow;
			if (null == _row)
				return;
			
			ReportManager.ReportParsers.FieldSection _section = _row.DataRow as ReportManager.ReportParsers.FieldSection;
			if (null == _section)
				return;

			if (ReportManager.ReportParsers.FieldType.Combo == _section.Type)
			{
				// These strings must match the DataMember names set in InitFieldsGrid.
				if (e.Column.DataMember == "Info" || e.Column.DataMember == "Mandatory")
					e.Cancel = true;
			}
		}
		#endregion //FieldsGrid_OnEditingCell
		
		#region FieldsGrid_KeyDown
		/// <summary>
		/// Other keys, and Delete on other columns, pass through unchanged.
		/// </summary>
		private void FieldsGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (null == _FieldsJanusGrid.CurrentColumn)
				return;

			// Delete is swallowed on drop-down columns such as Type, so their value can't be
			// cleared from the keyboard.
			if ((System.Windows.Forms.Keys.Delete == e.KeyCode) && (Janus.Windows.GridEX.EditType.DropDownList == _FieldsJanusGrid.CurrentColumn.EditType))
			{
				e.Handled = true;
			}
		}
		#endregion //FieldsGrid_KeyDown

		#endregion //END OF: FieldSection UI Event Dispatchers

		#region ComboItems UI Event Dispatchers

		#region ComboGrid_GetNewRow
		private void ComboGrid_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
		{
			e.NewRow = new ReportManager.ReportParsers.ComboItem(string.Empty, false);
		}
		#endregion

		#region ComboGrid_CellValueChanged
		/// <summary>
		/// This handler is also wired to the fields grid's CellValueChanged. It acts only on the
		/// Type column, so edits in the combo grid never reach the body.
		/// </summary>
		private void ComboGrid_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			if (e.Column.DataMember == "Type")
			{
				// Commits the edited cell first so the section's Type already holds the new value.
				_FieldsJanusGrid.UpdateData();
				// CurrentRow, not the selection, identifies the row whose Type was edited.
				Janus.Windows.GridEX.GridEXRow _row =  _FieldsJanusGrid.CurrentRow;
				if (null == _row)
					return;
				
				ReportManager.ReportParsers.FieldSection _section = _row.DataRow as ReportManager.ReportParsers.FieldSection;
				if (null == _section)
					return;

				// Switching to Combo binds the value grid. Switching away unbinds it and clears
				// the old list.
				InitComboValuesGrid(_section);
				SaveRequired = true;
			}
		}
		#endregion //ComboGrid_CellValueChanged

		# region DefaultRow
		private void ComboGrid_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			// Makes sure the first cell of each data row has a format style to work with.
			if (null == e.Row || e.Row.Cells.Count < 1 || null == e.Row.DataRow)
				return;

			if (null == e.Row.Cells[0].FormatStyle)
				e.Row.Cells[0].FormatStyle = new Janus.Windows.GridEX.GridEXFormatStyle();
		}
		# endregion //DefaultRow

		#region ComboGrid_ButtonAdd
		private void ComboGrid_ButtonAdd(object sender, System.EventArgs e)
		{
			// Assumes a field row is selected. This button is enabled only when the selected field
			// is a combo.
			ReportManager.ReportParsers.FieldSection _fitem = _FieldsJanusGrid.SelectedItems[0].GetRow().DataRow as ReportManager.ReportParsers.FieldSection;
			if (null == _fitem)
				return;

			// The new item goes into the list the value grid is bound to.
			_fitem.ComboValuesList.Add(new ReportManager.ReportParsers.ComboItem());
			// With more than one row, moves to the last row, where the new item appears. Otherwise
			// moves to row 0.
			_ComboValuesGrid.MoveToRowIndex(_ComboValuesGrid.RowCount > 1 ? _ComboValuesGrid.RowCount - 1 : 0);
			// If no item is marked as the default yet, row 0 becomes it. An existing default is
			// kept.
			AssignDefaultValue();
			ModifyToolStripItemsCombo();
			SaveRequired = true;
		}
		#endregion //ComboGrid_ButtonAdd

		#region ComboGrid_ButtonDelete
		/// <summary>
		/// Removes the single selected value from the selected field's list.
		/// </summary>
		private void ComboGrid_ButtonDelete(object sender, System.EventArgs e)
		{
			if (1 != _ComboValuesGrid.SelectedItems.Count)
				return;

			// A direct cast. A null DataRow passes through as null and returns at the next check.
			ReportManager.ReportParsers.ComboItem _citem = (ReportManager.ReportParsers.ComboItem) _ComboValuesGrid.SelectedItems[0].GetRow().DataRow;
			if (null == _citem)
				return;

			ReportManager.ReportParsers.FieldSection _fitem = _FieldsJanusGrid.SelectedItems[0].GetRow().DataRow as ReportManager.ReportParsers.FieldSection;
			_fitem.ComboValuesList.Remove(_citem);

			// Reloads the grid from the list so that RowCount reflects the removal before
			// AssignDefaultValue reads it.
			_ComboValuesGrid.Refetch();

			// If the deleted item was the default, row 0 takes over.
			AssignDefaultValue();
			ModifyToolStripItemsCombo();
			SaveRequired = true;
		}
		#endregion //ComboGrid_ButtonDelete
		
		#endregion //ComboItems UI Event Dispatchers

		#region FieldSection - ComboItem

		#region InitFieldsSettings()
		/// <summary>
		/// Loads the title and field list from a file, rebinds the field grid and refreshes the
		/// field buttons.
		/// </summary>
		private void InitFieldsSettings(string _FilePath)
		{
			// A missing or unnamed file leaves the current fields unchanged.
			if (string.IsNullOrEmpty(_FilePath))
				return;
			
			if (!System.IO.File.Exists(_FilePath))
				return;

			// The loaded wrapper replaces the old one in the container, so unsaved edits to the
			// previous list are dropped.
			SectWrapContainer.FieldSectWrapper = ReportManager.XmlSettings.LoadFields(_FilePath);

			TitleTextBox.Text = SectWrapContainer.FieldSectWrapper.Title;
			InitFieldsGrid(SectWrapContainer.FieldSectWrapper);

			ModifyToolStripItemsFields();
		}

		/// <summary>
		/// Binds the grid to the field list and sets up five visible columns, in order: Name, Info,
		/// Type, Mandatory and Visible.
		/// </summary>
		private void InitFieldsGrid(ReportManager.ReportParsers.FieldSectWrapper FieldSect)
		{
			_FieldsJanusGrid.SetDataBinding(FieldSect,"");
			// RetrieveStructure builds columns from the bound type. The code below assumes the
			// first five columns are the ones it renames, and it hides all the others.
			_FieldsJanusGrid.RetrieveStructure();
			Janus.Windows.GridEX.GridEXTable _tab	= _FieldsJanusGrid.Tables[0];
			_tab.RowHeight = 18;
			int _nColIndex = 0;

			#region Name Column
			Janus.Windows.GridEX.GridEXColumn _c1	= _tab.Columns[_nColIndex++];
			_c1.Caption	= Localization.Properties.Resources.g_strName;
			_c1.DataMember							= "Name";
			_c1.ColumnType							= Janus.Windows.GridEX.ColumnType.Text;
			_c1.EditType							= Janus.Windows.GridEX.EditType.TextBox;
			#endregion

			#region Info Column
			Janus.Windows.GridEX.GridEXColumn _c2	= _tab.Columns[_nColIndex++];
			_c2.Caption				= Localization.Properties.Resources.g_strDefaultText;
			_c2.DataMember							= "Info";
			_c2.ColumnType							= Janus.Windows.GridEX.ColumnType.Text;
			_c2.EditType							= Janus.Windows.GridEX.EditType.TextBox;
			// The ellipsis button raises ColumnButtonClick, which FieldsGrid_ColumnButtonClick
			// handles.
			_c2.ButtonStyle= Janus.Windows.GridEX.ButtonStyle.Ellipsis;
			#endregion

			#region Type Column
			Janus.Windows.GridEX.GridEXColumn _c3	= _tab.Columns[_nColIndex++];
			_c3.Caption								= Localization.Properties.Resources.g_strType;
			_c3.DataMember							= "Type";
			_c3.ColumnType							= Janus.Windows.GridEX.ColumnType.Text;
			_c3.EditType							= Janus.Windows.GridEX.EditType.DropDownList;
			_c3.HasValueList						= true;
			Janus.Windows.GridEX.GridEXValueListItemCollection _listItemCollection = _c3.ValueList;
			// The Type list offers every FieldType value, stored as the enum and shown by its
			// localized name.
			foreach (ReportManager.ReportParsers.FieldType _t in System.Enum.GetValues(typeof(ReportManager.ReportParsers.FieldType)))
			{
				_listItemCollection.Add(new Janus.Windows.GridEX.GridEXValueListItem(_t, ReportManager.ReportParsers.FieldTypeEnum.ToLocalized(_t)));
			}
			#endregion

			#region Mandatory Column
			Janus.Windows.GridEX.GridEXColumn _c4	= _tab.Columns[_nColIndex++];
			_c4.Caption								= Localization.Properties.Resources.g_strMandatory;
			_c4.DataMember							= "Mandatory";
			_c4.ColumnType							= Janus.Windows.GridEX.ColumnType.CheckBox;
			_c4.EditType							= Janus.Windows.GridEX.EditType.CheckBox;
			#endregion

			#region Visible Column
			Janus.Windows.GridEX.GridEXColumn _c5	= _tab.Columns[_nColIndex++];
			_c5.Caption								= Localization.Properties.Resources.g_strVisible;
			_c5.DataMember							= "Visible";
			_c5.ColumnType							= Janus.Windows.GridEX.ColumnType.CheckBox;
			_c5.EditType							= Janus.Windows.GridEX.EditType.CheckBox;
			#endregion

			for (int i = _nColIndex; i < _tab.Columns.Count; ++i)
				_tab.Columns[i].Visible = false;
			
			// Reloads the rows after the column setup.
			_FieldsJanusGrid.Refetch();
		}
		#endregion

		#region InitComboValuesGrid
		void ResetComboValuesGrid()
		{
			// Unbinds the value grid and disables its buttons.
			_ComboValuesGrid.SetDataBinding(null, "");
			_ComboValuesGrid.Refetch();
			ModifyToolStripItemsCombo();
		}

		/// <summary>
		/// Binds the value grid to a combo field's list with only the Name column shown. Any other
		/// field, or null, unbinds it.
		/// </summary>
		void InitComboValuesGrid(ReportManager.ReportParsers.FieldSection _SFieldItem)
		{
			if (null == _SFieldItem || _SFieldItem.Type != ReportManager.ReportParsers.FieldType.Combo)
			{
				ResetComboValuesGrid();
				// Binding a non-combo field throws away its list values. Switching a field's type
				// away from Combo loses them.
				if (null != _SFieldItem)
					_SFieldItem.ComboValuesList = null;

				return;
			}

			_ComboValuesGrid.SetDataBinding(_SFieldItem.ComboValuesList, "");
			// Columns are rebuilt on each bind, so the Name caption and the new-row text are set
			// again each time.
			_ComboValuesGrid.RetrieveStructure();
			Janus.Windows.GridEX.GridEXTable _tab = _ComboValuesGrid.Tables[0];
			_tab.NewRowInfoText = Localization.Properties.Resources.g_strAddNewRow;
			_tab.RowHeight = 18;
			int _nColIndex = 0;

			#region ComboValue Column
			Janus.Windows.GridEX.GridEXColumn _c1 = _tab.Columns[_nColIndex++];
			_c1.Caption = Localization.Properties.Resources.g_strValues;
			_c1.DataMember = "Name";
			_c1.ColumnType = Janus.Windows.GridEX.ColumnType.Text;
			_c1.EditType = Janus.Windows.GridEX.EditType.TextBox;
			#endregion

			for (int i = _nColIndex; i < _tab.Columns.Count; ++i)
				_tab.Columns[i].Visible = false;

			// Each time a combo field is bound, its Mandatory and Info are cleared.
			// FieldsGrid_OnEditingCell also blocks editing those two columns for combo fields.
			_SFieldItem.Mandatory = false;
			_SFieldItem.Info = string.Empty;
			ModifyToolStripItemsCombo();
		}

		/// <summary>
		/// Makes sure a list with rows has one default. If no item IsSelected, row 0 becomes the
		/// default. An empty list is left unchanged.
		/// </summary>
		private void AssignDefaultValue()
		{
			if (0 == _ComboValuesGrid.RowCount)
				return;

			// Scans rows in grid order and stops at the first marked item. If two items are
			// marked, both stay marked.
			for (int _nRow = 0; _nRow < _ComboValuesGrid.RowCount; ++_nRow)
			{
				ReportManager.ReportParsers.ComboItem _cmItem = (ReportManager.ReportParsers.ComboItem) _ComboValuesGrid.GetRow(_nRow).DataRow;
				if (null != _cmItem && _cmItem.IsSelected)
					return;
			}
			// For example, with three values and none marked, row 0 gets IsSelected and the grid
			// is redrawn.
			SetDefaultRow(_ComboValuesGrid.GetRow(0));
			_ComboValuesGrid.Refresh();
		}

		/// <summary>
		/// Marks the row's item as the default and gives its first cell a format style if it has
		/// none.
		/// </summary>
		void SetDefaultRow(Janus.Windows.GridEX.GridEXRow _Row)
		{
			ReportManager.ReportParsers.ComboItem _cmItem = _Row.DataRow as ReportManager.ReportParsers.ComboItem;
			if (null == _cmItem)
				return;

			_cmItem.IsSelected = true;
			if (null == _Row.Cells[0].FormatStyle)
				_Row.Cells[0].FormatStyle = new Janus.Windows.GridEX.GridEXFormatStyle();
		}
		#endregion
		
		#region FetchFieldsItems
		/// <summary>
		/// Validates first, so the title is copied only when every field passes. The field rows are
		/// already in the bound list.
		/// </summary>
		bool FetchFieldsItems()
		{
			if (!ValidateFields())
				return false;
			
			SectWrapContainer.FieldSectWrapper.Title = TitleTextBox.Text;

			return true;
		}
		#endregion //FetchFieldsItems

		#region ValidateFields
		private bool ValidateFields()
		{
			// Stops at the first problem. It selects the offending row, shows a message and
			// returns false, so nothing is saved. Null entries are skipped.
			for (int t = 0; t < SectWrapContainer.FieldSectWrapper.Count; ++t)
			{
				ReportManager.ReportParsers.FieldSection _es = SectWrapContainer.FieldSectWrapper[t];
				if (null == _es)
					continue;

				if (string.IsNullOrEmpty(_es.Name))
				{
					_FieldsJanusGrid.SelectedItems.Clear();
					_FieldsJanusGrid.SelectedItems.Add(_FieldsJanusGrid.GetRow(_es).RowIndex);
					ShowMessage(Localization.Properties.Resources.g_strFieldCantBeEmpty, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return false;
				}
				
				if (ReportManager.ReportParsers.FieldType.Combo == _es.Type)
				{
					// A combo field needs at least one value.
					if (0 == _es.ComboValuesList.Count)
					{
						_FieldsJanusGrid.SelectedItems.Clear();
						_FieldsJanusGrid.SelectedItems.Add(_FieldsJanusGrid.GetRow(_es).RowIndex);

						//show a warning message
						ShowMessage(Localization.Properties.Resources.g_strListShouldContainAtLeastOneEntry, System.Windows.Forms.MessageBoxIcon.Exclamation);		
						return false;
					}
					else
					{
						foreach (ReportManager.ReportParsers.ComboItem _i in _es.ComboValuesList)
						{
							if (string.IsNullOrEmpty(_i.Name))
							{
								#region FILED & VALUE NAME CAN'T BE EMPTY
								// The field row is selected first so the combo grid shows that
								// field's list before its empty value is selected.
								_FieldsJanusGrid.SelectedItems.Clear();
								_FieldsJanusGrid.SelectedItems.Add(_FieldsJanusGrid.GetRow(_es).RowIndex);
								
								this._ComboValuesGrid.SelectedItems.Clear();
								// Finds the empty value's row in the value grid, which is now
								// bound to this field's list.
								this._ComboValuesGrid.SelectedItems.Add(this._ComboValuesGrid.GetRow(_i).RowIndex);

								ShowMessage(Localization.Properties.Resources.g_strValueNameCantBeEmpty, System.Windows.Forms.MessageBoxIcon.Exclamation);
								return false;
								#endregion
							}
						}
					}
				}
			}

			return true;
		} // END OF: ValidateFields
		#endregion //ValidateFields

		#region ModifyToolStripItemsFields
		private void ModifyToolStripItemsFields()
		{
			// Move and delete depend only on whether there are any rows, not on the selection.
			buttonMoveFieldUp.Enabled = buttonMoveFieldDown.Enabled = btnDeleteField.Enabled = _FieldsJanusGrid.RowCount > 0;

			ModifyToolStripItemsCombo();
		}

		/// <summary>
		/// Reads the first selected field, if any, to decide whether the value grid and its buttons
		/// are enabled.
		/// </summary>
		void ModifyToolStripItemsCombo()
		{
			ReportManager.ReportParsers.FieldSection _section = null;
			if (null != _FieldsJanusGrid.SelectedItems && 0 < _FieldsJanusGrid.SelectedItems.Count)
				_section = _FieldsJanusGrid.SelectedItems[0].GetRow().DataRow as ReportManager.ReportParsers.FieldSection;

			// The value grid and its buttons are live only for a selected combo field. Delete also
			// needs at least one value.
			bool bCmbBox = null != _section && ReportManager.ReportParsers.FieldType.Combo == _section.Type;

			btnAddComboValue.Enabled = this._ComboValuesGrid.Enabled = bCmbBox;
			btnDeleteComboValue.Enabled = bCmbBox && 0 < _ComboValuesGrid.RowCount;
		}
		#endregion //ModifyToolStripItemsFields
		#endregion //End of: FieldSection - ComboItem

		#endregion //UI Event Dispatchers

	} //public class ReportSettings
}//namespace Forms
}//namespace Report
}
