using System;
using System.Web;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Behaviours;
using Utilities;
using Localization;
using ContentManager.Configuration;
using Logger;
using ReportManager;
using ContentManager;
using Utilities.Extensions;
using ReportManager.ReportParsers;

namespace Pages.Report.Forms
{
    public partial class ReportDetails : System.Windows.Forms.Form
    {
        #region fields
        private GridControl _DetailsGrid;
        TempFile _LogoHtmlFile;
        TempFile _LogoPngFile;
        System.ComponentModel.IContainer components;
        System.Windows.Forms.Panel m_ButtonsPanel;
        System.Windows.Forms.Button m_CloseBtn;
        System.Windows.Forms.Panel m_TabsPanel;
        System.Windows.Forms.TabControl m_TabPagesCtrl;
        System.Windows.Forms.TabPage tabPage1;
        System.Windows.Forms.Panel FieldsPanel;
        System.Windows.Forms.Button m_btnClearFields;
        System.Windows.Forms.Button m_btnApplyFields;
        System.Windows.Forms.Button m_btnRestoreDef;
        System.Windows.Forms.Button m_btnRestoreDefaultData;
        System.Windows.Forms.TextBox m_TitleTextBox;
        System.Windows.Forms.GroupBox m_TitleGroupBox;
        System.Windows.Forms.GroupBox m_FieldsGroupBox;
        System.Windows.Forms.Panel m_FieldsGridPanel;
        System.Windows.Forms.TabPage tabPage2;
        System.Windows.Forms.Panel LogoPanel;
        System.Windows.Forms.Button m_btnClearLogo;
        System.Windows.Forms.Button m_btnApplyLogo;
        System.Windows.Forms.Button m_btnRestoreDefaultLogo;
        System.Windows.Forms.GroupBox m_OrganizationLogoGroupBox;
        System.Windows.Forms.WebBrowser m_LogoWebBrowser;
        System.Windows.Forms.Button m_btnApplyAll;
        #endregion

        #region properties
        bool IsReadOnly { get; set; }
        public RDSectWrapperContainer RDContainer { get; set; }
        GridControl DetailsGrid
        {
            get { return _DetailsGrid; }
            set
            {
                bool AddRequired = (_DetailsGrid == null);

                _DetailsGrid = value;

                if (AddRequired)
                    this.Controls.Add(_DetailsGrid);
            }
        }
        string LogoHtmlFile
        {
            get
            {
                if (_LogoHtmlFile == null)
                    _LogoHtmlFile = new TempFile(".htm");

                return _LogoHtmlFile.FilePath;
            }
        }
        string LogoPngFile
        {
            get
            {
                if (_LogoPngFile == null)
                    _LogoPngFile = new TempFile(".png");

                return _LogoPngFile.FilePath;
            }
        } 
        #endregion

        #region constructor
        private ReportDetails()
        {
        }

        public ReportDetails(RDSectWrapperContainer rdCtr, bool isReadOnly)
        {
            InitializeComponent();

            this.IsReadOnly = isReadOnly;
            this.RDContainer = rdCtr;

            DisplayLogo(this.RDContainer.CurrentCtr.LogoSectWrapper);
            DisplayFields(this.RDContainer.CurrentCtr.FieldSectWrapper);

            if (isReadOnly)
                SetReadOnly();
        } 
        #endregion

        #region events
        /// <summary>
        /// event for ApplyReportLogoHandler
        /// </summary>
        public event ApplyReportLogoDelegate ApplyReportLogoHandler;

        /// <summary>
        /// event for ApplyReportDataHandler
        /// </summary>
        public event ApplyReportDataDelegate ApplyReportDataHandler;

        void RestoreDefaultLogoButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                this.RDContainer.CurrentCtr.LogoSectWrapper = new LogoSectWrapper(this.RDContainer.DefaultCtr.LogoSectWrapper);

                DisplayLogo(this.RDContainer.CurrentCtr.LogoSectWrapper);
            }
            catch (System.Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        void RestoreDefaultDataButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                this.RDContainer.CurrentCtr.FieldSectWrapper = new FieldSectWrapper(this.RDContainer.DefaultCtr.FieldSectWrapper);

                DisplayFields(this.RDContainer.CurrentCtr.FieldSectWrapper);
            }
            catch (System.Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        void ApplyFieldsButton_Click(object sender, System.EventArgs e)
        {
            this.ApplyFields();
        }

        void ApplyLogoButton_Click(object sender, System.EventArgs e)
        {
            this.ApplyLogo();
        }

        void ClearLogoButton_Click(object sender, System.EventArgs e)
        {
            if (this.RDContainer.CurrentCtr.LogoSectWrapper != null)
            {
                this.RDContainer.CurrentCtr.LogoSectWrapper.ShowLogo = false;
                this.RDContainer.CurrentCtr.LogoSectWrapper.ShowTextAboveLogo = false;
                this.RDContainer.CurrentCtr.LogoSectWrapper.ShowTextBelowLogo = false;
                this.RDContainer.CurrentCtr.LogoSectWrapper.LogoImage = null;
            }

            DisplayLogo(this.RDContainer.CurrentCtr.LogoSectWrapper);
        }

        void ClearFieldsButton_Click(object sender, System.EventArgs e)
        {
            this.RDContainer.CurrentCtr.FieldSectWrapper.ClearInfo();

            DisplayFields(this.RDContainer.CurrentCtr.FieldSectWrapper);
        }

        void OnCloseBtn_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        void Form_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (this.IsReadOnly) return;

            FetchFieldsData(this.RDContainer.CurrentCtr);

            DialogResult dr = DialogResult.None;

            if (!ValidateFieldsData())
            {
                m_TabPagesCtrl.SelectedIndex = 0;
                MandatoryFieldsEmpty();
                e.Cancel = true;

                return;
            }

            if (!this.RDContainer.Equals())
            {
                dr = ShowMessage(Localization.Properties.Resources.g_strApplyChanges, MessageBoxIcon.Question, MessageBoxButtons.YesNoCancel);

                if (dr == DialogResult.Yes)
                {
                    FetchFieldsData(this.RDContainer.CurrentCtr);

                    DialogResult = DialogResult.OK;

                    return;
                }
                else if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;

                    return;
                }
            }

            DialogResult = DialogResult.Cancel;
        } 
        #endregion

        #region methods
        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases 
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">Indicates if the method is called explicitly or by destructor</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            // The logo's temporary files go with the form, once its browser is released.
            if (disposing && _LogoHtmlFile != null)
                File.Delete(_LogoHtmlFile.FilePath);
            if (disposing && _LogoPngFile != null)
                File.Delete(_LogoPngFile.FilePath);
        }

        void ApplyAllButton_Click(object sender, System.EventArgs e)
        {
            if (this.ApplyFields())
            {
                this.ApplyLogo();
            }
        }

        void SetReadOnly()
        {
            m_btnRestoreDef.Enabled = m_btnClearFields.Enabled = m_btnApplyFields.Enabled = false;

            m_TitleTextBox.ReadOnly = true;
            m_TitleTextBox.BackColor = Color.White;

            m_btnClearLogo.Enabled = m_btnApplyLogo.Enabled = m_btnRestoreDefaultLogo.Enabled = false;

            m_btnApplyAll.Enabled = false;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDetails));
            this.m_ButtonsPanel = new System.Windows.Forms.Panel();
            this.m_btnApplyAll = new System.Windows.Forms.Button();
            this.m_CloseBtn = new System.Windows.Forms.Button();
            this.m_TabsPanel = new System.Windows.Forms.Panel();
            this.m_TabPagesCtrl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.FieldsPanel = new System.Windows.Forms.Panel();
            this.m_btnClearFields = new System.Windows.Forms.Button();
            this.m_btnApplyFields = new System.Windows.Forms.Button();
            this.m_btnRestoreDef = new System.Windows.Forms.Button();
            this.m_btnRestoreDefaultData = new System.Windows.Forms.Button();
            this.m_TitleTextBox = new System.Windows.Forms.TextBox();
            this.m_TitleGroupBox = new System.Windows.Forms.GroupBox();
            this.m_FieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_FieldsGridPanel = new System.Windows.Forms.Panel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.LogoPanel = new System.Windows.Forms.Panel();
            this.m_btnClearLogo = new System.Windows.Forms.Button();
            this.m_btnApplyLogo = new System.Windows.Forms.Button();
            this.m_btnRestoreDefaultLogo = new System.Windows.Forms.Button();
            this.m_OrganizationLogoGroupBox = new System.Windows.Forms.GroupBox();
            this.m_LogoWebBrowser = new System.Windows.Forms.WebBrowser();
            this.m_ButtonsPanel.SuspendLayout();
            this.m_TabsPanel.SuspendLayout();
            this.m_TabPagesCtrl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.FieldsPanel.SuspendLayout();
            this.m_FieldsGroupBox.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.LogoPanel.SuspendLayout();
            this.m_OrganizationLogoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ButtonsPanel
            // 
            this.m_ButtonsPanel.Controls.Add(this.m_btnApplyAll);
            this.m_ButtonsPanel.Controls.Add(this.m_CloseBtn);
            resources.ApplyResources(this.m_ButtonsPanel, "m_ButtonsPanel");
            this.m_ButtonsPanel.Name = "m_ButtonsPanel";
            // 
            // m_btnApplyAll
            // 
            resources.ApplyResources(this.m_btnApplyAll, "m_btnApplyAll");
            this.m_btnApplyAll.Name = "m_btnApplyAll";
            this.m_btnApplyAll.UseVisualStyleBackColor = true;
            this.m_btnApplyAll.Click += new System.EventHandler(this.ApplyAllButton_Click);
            // 
            // m_CloseBtn
            // 
            resources.ApplyResources(this.m_CloseBtn, "m_CloseBtn");
            this.m_CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CloseBtn.Name = "m_CloseBtn";
            this.m_CloseBtn.UseVisualStyleBackColor = true;
            this.m_CloseBtn.Click += new System.EventHandler(this.OnCloseBtn_Click);
            // 
            // m_TabsPanel
            // 
            this.m_TabsPanel.Controls.Add(this.m_TabPagesCtrl);
            resources.ApplyResources(this.m_TabsPanel, "m_TabsPanel");
            this.m_TabsPanel.Name = "m_TabsPanel";
            // 
            // m_TabPagesCtrl
            // 
            this.m_TabPagesCtrl.Controls.Add(this.tabPage1);
            this.m_TabPagesCtrl.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.m_TabPagesCtrl, "m_TabPagesCtrl");
            this.m_TabPagesCtrl.Name = "m_TabPagesCtrl";
            this.m_TabPagesCtrl.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.FieldsPanel);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // FieldsPanel
            // 
            this.FieldsPanel.BackColor = System.Drawing.Color.White;
            this.FieldsPanel.Controls.Add(this.m_btnClearFields);
            this.FieldsPanel.Controls.Add(this.m_btnApplyFields);
            this.FieldsPanel.Controls.Add(this.m_btnRestoreDef);
            this.FieldsPanel.Controls.Add(this.m_btnRestoreDefaultData);
            this.FieldsPanel.Controls.Add(this.m_TitleTextBox);
            this.FieldsPanel.Controls.Add(this.m_TitleGroupBox);
            this.FieldsPanel.Controls.Add(this.m_FieldsGroupBox);
            resources.ApplyResources(this.FieldsPanel, "FieldsPanel");
            this.FieldsPanel.Name = "FieldsPanel";
            // 
            // m_btnClearFields
            // 
            resources.ApplyResources(this.m_btnClearFields, "m_btnClearFields");
            this.m_btnClearFields.Name = "m_btnClearFields";
            this.m_btnClearFields.UseVisualStyleBackColor = true;
            this.m_btnClearFields.Click += new System.EventHandler(this.ClearFieldsButton_Click);
            // 
            // m_btnApplyFields
            // 
            resources.ApplyResources(this.m_btnApplyFields, "m_btnApplyFields");
            this.m_btnApplyFields.Name = "m_btnApplyFields";
            this.m_btnApplyFields.UseVisualStyleBackColor = true;
            this.m_btnApplyFields.Click += new System.EventHandler(this.ApplyFieldsButton_Click);
            // 
            // m_btnRestoreDef
            // 
            resources.ApplyResources(this.m_btnRestoreDef, "m_btnRestoreDef");
            this.m_btnRestoreDef.Name = "m_btnRestoreDef";
            this.m_btnRestoreDef.UseVisualStyleBackColor = true;
            this.m_btnRestoreDef.Click += new System.EventHandler(this.RestoreDefaultDataButton_Click);
            // 
            // m_btnRestoreDefaultData
            // 
            resources.ApplyResources(this.m_btnRestoreDefaultData, "m_btnRestoreDefaultData");
            this.m_btnRestoreDefaultData.Name = "m_btnRestoreDefaultData";
            this.m_btnRestoreDefaultData.UseVisualStyleBackColor = true;
            // 
            // m_TitleTextBox
            // 
            resources.ApplyResources(this.m_TitleTextBox, "m_TitleTextBox");
            this.m_TitleTextBox.Name = "m_TitleTextBox";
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
            this.m_FieldsGroupBox.Controls.Add(this.m_FieldsGridPanel);
            this.m_FieldsGroupBox.Name = "m_FieldsGroupBox";
            this.m_FieldsGroupBox.TabStop = false;
            // 
            // m_FieldsGridPanel
            // 
            resources.ApplyResources(this.m_FieldsGridPanel, "m_FieldsGridPanel");
            this.m_FieldsGridPanel.Name = "m_FieldsGridPanel";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.LogoPanel);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // LogoPanel
            // 
            this.LogoPanel.BackColor = System.Drawing.Color.White;
            this.LogoPanel.Controls.Add(this.m_btnClearLogo);
            this.LogoPanel.Controls.Add(this.m_btnApplyLogo);
            this.LogoPanel.Controls.Add(this.m_btnRestoreDefaultLogo);
            this.LogoPanel.Controls.Add(this.m_OrganizationLogoGroupBox);
            resources.ApplyResources(this.LogoPanel, "LogoPanel");
            this.LogoPanel.Name = "LogoPanel";
            // 
            // m_btnClearLogo
            // 
            resources.ApplyResources(this.m_btnClearLogo, "m_btnClearLogo");
            this.m_btnClearLogo.Name = "m_btnClearLogo";
            this.m_btnClearLogo.UseVisualStyleBackColor = true;
            this.m_btnClearLogo.Click += new System.EventHandler(this.ClearLogoButton_Click);
            // 
            // m_btnApplyLogo
            // 
            resources.ApplyResources(this.m_btnApplyLogo, "m_btnApplyLogo");
            this.m_btnApplyLogo.Name = "m_btnApplyLogo";
            this.m_btnApplyLogo.UseVisualStyleBackColor = true;
            this.m_btnApplyLogo.Click += new System.EventHandler(this.ApplyLogoButton_Click);
            // 
            // m_btnRestoreDefaultLogo
            // 
            resources.ApplyResources(this.m_btnRestoreDefaultLogo, "m_btnRestoreDefaultLogo");
            this.m_btnRestoreDefaultLogo.Name = "m_btnRestoreDefaultLogo";
            this.m_btnRestoreDefaultLogo.UseVisualStyleBackColor = true;
            this.m_btnRestoreDefaultLogo.Click += new System.EventHandler(this.RestoreDefaultLogoButton_Click);
            // 
            // m_OrganizationLogoGroupBox
            // 
            resources.ApplyResources(this.m_OrganizationLogoGroupBox, "m_OrganizationLogoGroupBox");
            this.m_OrganizationLogoGroupBox.BackColor = System.Drawing.Color.White;
            this.m_OrganizationLogoGroupBox.Controls.Add(this.m_LogoWebBrowser);
            this.m_OrganizationLogoGroupBox.Name = "m_OrganizationLogoGroupBox";
            this.m_OrganizationLogoGroupBox.TabStop = false;
            // 
            // m_LogoWebBrowser
            // 
            this.m_LogoWebBrowser.AllowWebBrowserDrop = false;
            this.m_LogoWebBrowser.ScriptErrorsSuppressed = true;
            this.m_LogoWebBrowser.WebBrowserShortcutsEnabled = false;
            resources.ApplyResources(this.m_LogoWebBrowser, "m_LogoWebBrowser");
            this.m_LogoWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.m_LogoWebBrowser.Name = "m_LogoWebBrowser";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CloseBtn;
            this.Controls.Add(this.m_TabsPanel);
            this.Controls.Add(this.m_ButtonsPanel);
            this.Name = "ReportDetailsForm";
            this.ShowIcon = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.m_ButtonsPanel.ResumeLayout(false);
            this.m_TabsPanel.ResumeLayout(false);
            this.m_TabPagesCtrl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.FieldsPanel.ResumeLayout(false);
            this.FieldsPanel.PerformLayout();
            this.m_FieldsGroupBox.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.LogoPanel.ResumeLayout(false);
            this.m_OrganizationLogoGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region fields methods
        void DisplayFields(FieldSectWrapper fieldCtr)
        {
            if (fieldCtr == null) return;

            m_TitleTextBox.Text = fieldCtr.Title;

            DetailsGrid = new GridControl(m_FieldsGridPanel, fieldCtr, IsReadOnly);
        }

        bool ValidateFieldsData()
        {
            if (DetailsGrid == null) return true;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                SectWrapContainer ctr = new SectWrapContainer();
                ctr.FieldSectWrapper = DetailsGrid.GetData();

                return ctr.FieldSectWrapper != null ? ctr.FieldSectWrapper.IsDataValid() : true;
            }
            catch (System.Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);

                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        void FetchFieldsData(SectWrapContainer reportCtr)
        {
            if (DetailsGrid == null) return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                reportCtr.FieldSectWrapper = DetailsGrid.GetData();
                reportCtr.FieldSectWrapper.Title = m_TitleTextBox.Text;
            }
            catch (System.Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region logo methods
        void DisplayLogo(LogoSectWrapper logo)
        {
            string LogoRelPngFname = ExFiles.GenerateRelativePath(System.IO.Path.GetDirectoryName(this.LogoPngFile),
                                                                  this.LogoPngFile);

            if (logo != null && logo.LogoImage != null && logo.ShowLogo)
            {
                if (!ReportMgr.GenerateLogoPngFile(logo, LogoPngFile) ||
                    !ReportMgr.GenerateLogoHtmlFile(logo, LogoRelPngFname, LogoHtmlFile))
                {
                    ShowMessage(Localization.Properties.Resources.g_strFailedToCreateLogo, MessageBoxIcon.Error);

                    return;
                }
            }
            else
            {
                if (logo != null && (logo.ShowTextAboveLogo || logo.ShowTextBelowLogo))
                {
                    if (!ReportMgr.GenerateLogoHtmlFile(logo, string.Empty, LogoHtmlFile))
                    {
                        ShowMessage(Localization.Properties.Resources.g_strFailedToCreateLogo, MessageBoxIcon.Error);

                        return;
                    }
                }
                else
                {
                    ExHtml.GenerateEmptyHtmlFile(LogoHtmlFile);
                }
            }

            m_LogoWebBrowser.Navigate(LogoHtmlFile);
        }
        #endregion

        #region miscellaneous methods
        void ShowMessage(string message, MessageBoxIcon icon)
        {
            MessageBox.Show(message, AppConfig.Title, MessageBoxButtons.OK, icon);
        }

        DialogResult ShowMessage(string message, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, AppConfig.Title, buttons, icon);
        }
        #endregion

        #region actions methods
        bool ApplyFields()
        {
            try
            {
                if (!ValidateFieldsData())
                {
                    MandatoryFieldsEmpty();

                    return false;
                }

                FetchFieldsData(this.RDContainer.CurrentCtr);

                Cursor.Current = Cursors.WaitCursor;

                if (!this.RDContainer.CurrentCtr.Equals(this.RDContainer.OriginalCtr) &&
                    this.ApplyReportDataHandler != null)
                {
                    this.RDContainer.OriginalCtr.FieldSectWrapper = new FieldSectWrapper(this.RDContainer.CurrentCtr.FieldSectWrapper);

                    this.ApplyReportDataHandler(this.RDContainer.CurrentCtr.FieldSectWrapper);
                }
            }
            catch (System.Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);

                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        bool ApplyLogo()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                this.RDContainer.OriginalCtr.LogoSectWrapper = new LogoSectWrapper(this.RDContainer.CurrentCtr.LogoSectWrapper);

                this.ApplyReportLogoHandler(this.RDContainer.CurrentCtr.LogoSectWrapper);
            }
            catch (System.Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);

                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        void MandatoryFieldsEmpty()
        {
            m_TabPagesCtrl.SelectedIndex = 0;

            Cursor.Current = Cursors.Default;

            ShowMessage(Localization.Properties.Resources.g_strMandatoryFieldsEmpty, MessageBoxIcon.Exclamation);
        }
        #endregion
    }
}
