/*
 * Provides a base find dialog that is hidden rather than closed when the user closes it, so the
 * same instance can be shown again. When first shown at run time, it takes the first open
 * application form as its owner. The find button path raises OnFindClick to subscribers, and a
 * subscriber can call NoMatchingRecordMsg to report that no record matched. Subclasses override
 * the virtual button handlers and the EnableFindNext hook.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Pages.BaseForms
{
    public class BaseFindForm : System.Windows.Forms.Form
    {
        #region Public Methods
        public BaseFindForm()
        {
            InitializeComponent();
        }
        #endregion Public Methods
        #region Protected Methods
        protected virtual void OnButtonCancelClick()
        {
            this.Hide();
        }
        protected virtual void OnButtonFindClick()
        {
            // Subscribers receive null instead of an EventArgs instance, so handlers must not read
            // their second argument.
            if (null != OnFindClick)
                OnFindClick(this, null);
        }
        #endregion Protected Methods
        #region Public Methods
        public void NoMatchingRecordMsg()
        {
            MessageBox.Show(this, Localization.Properties.Resources.g_strNoMatchingRecord,
                ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion Public Methods
        #region Event Handlers
        private void OnBaseFindForm_Shown(object sender, EventArgs e)
        {
            // At design time the designer hosts the form, and Application.OpenForms is not the
            // running application's form list.
            if (null != this.Site && this.Site.DesignMode)
                return;
            this.Owner = Application.OpenForms[0];
        }

        private void OnBaseFindForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated or unspecified closes are turned into a hide; other close
            // reasons, such as application exit, still close and dispose the form.
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                //Cancel the Closing event from closing the form.
                e.Cancel = true;
                //Call method to clear and hide the form.
                this.Hide();
            }
        }
        #endregion // Event Handlers
        /// <summary>
        /// Empty by default; a derived dialog can override it to update its own find-next state.
        /// </summary>
        protected virtual void EnableFindNext()
        {
        }
        #region Events
        public event EventHandler OnFindClick;
        #endregion Events
        #region Implementation
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseFindForm));
            this.SuspendLayout();
            //
            // BaseFindForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseFindForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.OnBaseFindForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnBaseFindForm_FormClosing);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        #endregion Implementation
    }
}
