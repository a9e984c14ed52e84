namespace Pages.SMS
{
    partial class SMSFindForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFindNext;
        private System.Windows.Forms.GroupBox m_TimeBetweenGroupBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox m_TimeSelectCheckBox;
        private Janus.Windows.CalendarCombo.CalendarCombo _ToDateCalCombo;
        private Janus.Windows.CalendarCombo.CalendarCombo _FromDateCalCombo;
        private System.Windows.Forms.GroupBox m_MatchPhoneNumGroupBox;
        private WinForm.NumericTextBox.PhoneNumTextBox m_PhoneNumberTextBox;
        private System.Windows.Forms.GroupBox m_MatchTextGroupBox;
        private System.Windows.Forms.TextBox m_TextMessageTextBox;
        private System.Windows.Forms.CheckBox m_MatchCaseCheckBox;
        private System.Windows.Forms.CheckBox m_MatchWholeWordCheckBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMSFindForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFindNext = new System.Windows.Forms.Button();
            this.m_TimeBetweenGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_TimeSelectCheckBox = new System.Windows.Forms.CheckBox();
            this._ToDateCalCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this._FromDateCalCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.m_MatchPhoneNumGroupBox = new System.Windows.Forms.GroupBox();
            this.m_PhoneNumberTextBox = new WinForm.NumericTextBox.PhoneNumTextBox();
            this.m_MatchTextGroupBox = new System.Windows.Forms.GroupBox();
            this.m_TextMessageTextBox = new System.Windows.Forms.TextBox();
            this.m_MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MatchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
            this.m_TimeBetweenGroupBox.SuspendLayout();
            this.m_MatchPhoneNumGroupBox.SuspendLayout();
            this.m_MatchTextGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonFindNext
            // 
            resources.ApplyResources(this.buttonFindNext, "buttonFindNext");
            this.buttonFindNext.Name = "buttonFindNext";
            this.buttonFindNext.UseVisualStyleBackColor = true;
            this.buttonFindNext.Click += new System.EventHandler(this.FindNextButton_Click);
            // 
            // m_TimeBetweenGroupBox
            // 
            this.m_TimeBetweenGroupBox.Controls.Add(this.label3);
            this.m_TimeBetweenGroupBox.Controls.Add(this.m_TimeSelectCheckBox);
            this.m_TimeBetweenGroupBox.Controls.Add(this._ToDateCalCombo);
            this.m_TimeBetweenGroupBox.Controls.Add(this._FromDateCalCombo);
            resources.ApplyResources(this.m_TimeBetweenGroupBox, "m_TimeBetweenGroupBox");
            this.m_TimeBetweenGroupBox.Name = "m_TimeBetweenGroupBox";
            this.m_TimeBetweenGroupBox.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_TimeSelectCheckBox
            // 
            resources.ApplyResources(this.m_TimeSelectCheckBox, "m_TimeSelectCheckBox");
            this.m_TimeSelectCheckBox.Name = "m_TimeSelectCheckBox";
            this.m_TimeSelectCheckBox.UseVisualStyleBackColor = true;
            this.m_TimeSelectCheckBox.CheckedChanged += new System.EventHandler(this.FindByDateCheckBox_CheckedChanged);
            // 
            // _ToDateCalCombo
            // 
            resources.ApplyResources(this._ToDateCalCombo, "_ToDateCalCombo");
            this._ToDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.LongTime;
            this._ToDateCalCombo.MinuteIncrement = 1;
            this._ToDateCalCombo.Name = "_ToDateCalCombo";
            this._ToDateCalCombo.SecondIncrement = 1;
            this._ToDateCalCombo.ShowDropDown = false;
            this._ToDateCalCombo.ShowUpDown = true;
            // 
            // _FromDateCalCombo
            // 
            resources.ApplyResources(this._FromDateCalCombo, "_FromDateCalCombo");
            this._FromDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.LongTime;
            this._FromDateCalCombo.MinuteIncrement = 1;
            this._FromDateCalCombo.Name = "_FromDateCalCombo";
            this._FromDateCalCombo.SecondIncrement = 1;
            this._FromDateCalCombo.ShowDropDown = false;
            this._FromDateCalCombo.ShowUpDown = true;
            // 
            // m_MatchPhoneNumGroupBox
            // 
            this.m_MatchPhoneNumGroupBox.Controls.Add(this.m_PhoneNumberTextBox);
            resources.ApplyResources(this.m_MatchPhoneNumGroupBox, "m_MatchPhoneNumGroupBox");
            this.m_MatchPhoneNumGroupBox.Name = "m_MatchPhoneNumGroupBox";
            this.m_MatchPhoneNumGroupBox.TabStop = false;
            // 
            // m_PhoneNumberTextBox
            // 
            resources.ApplyResources(this.m_PhoneNumberTextBox, "m_PhoneNumberTextBox");
            this.m_PhoneNumberTextBox.Name = "m_PhoneNumberTextBox";
            this.m_PhoneNumberTextBox.TextChanged += new System.EventHandler(this.NumberTextBox_TextChanged);
            // 
            // m_MatchTextGroupBox
            // 
            this.m_MatchTextGroupBox.Controls.Add(this.m_TextMessageTextBox);
            this.m_MatchTextGroupBox.Controls.Add(this.m_MatchCaseCheckBox);
            this.m_MatchTextGroupBox.Controls.Add(this.m_MatchWholeWordCheckBox);
            resources.ApplyResources(this.m_MatchTextGroupBox, "m_MatchTextGroupBox");
            this.m_MatchTextGroupBox.Name = "m_MatchTextGroupBox";
            this.m_MatchTextGroupBox.TabStop = false;
            // 
            // m_TextMessageTextBox
            // 
            resources.ApplyResources(this.m_TextMessageTextBox, "m_TextMessageTextBox");
            this.m_TextMessageTextBox.Name = "m_TextMessageTextBox";
            this.m_TextMessageTextBox.TextChanged += new System.EventHandler(this.MessageTextBox_TextChanged);
            // 
            // m_MatchCaseCheckBox
            // 
            resources.ApplyResources(this.m_MatchCaseCheckBox, "m_MatchCaseCheckBox");
            this.m_MatchCaseCheckBox.Name = "m_MatchCaseCheckBox";
            this.m_MatchCaseCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_MatchWholeWordCheckBox
            // 
            resources.ApplyResources(this.m_MatchWholeWordCheckBox, "m_MatchWholeWordCheckBox");
            this.m_MatchWholeWordCheckBox.Name = "m_MatchWholeWordCheckBox";
            this.m_MatchWholeWordCheckBox.UseVisualStyleBackColor = true;
            // 
            // SMSFindForm
            // 
            this.AcceptButton = this.buttonFindNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.m_MatchTextGroupBox);
            this.Controls.Add(this.m_MatchPhoneNumGroupBox);
            this.Controls.Add(this.m_TimeBetweenGroupBox);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.buttonCancel);
            this.Name = "SMSFindForm";
            this.m_TimeBetweenGroupBox.ResumeLayout(false);
            this.m_TimeBetweenGroupBox.PerformLayout();
            this.m_MatchPhoneNumGroupBox.ResumeLayout(false);
            this.m_MatchPhoneNumGroupBox.PerformLayout();
            this.m_MatchTextGroupBox.ResumeLayout(false);
            this.m_MatchTextGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
