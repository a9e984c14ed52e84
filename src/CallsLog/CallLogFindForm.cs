/*
 * Modal search dialog for the call log: the user picks call types, a name or phone-number match,
 * and optional call-time and call-duration ranges, and the form hands them back as a
 * CallLogSearchData. Every criterion control's change handler calls EnableFindNext, which keeps
 * the Find button enabled only while at least one criterion is set. Clicking Find runs IsDataValid
 * first, and an inverted range shows an error and stops the dialog from closing. The caller reads
 * SData after the dialog returns, and each read copies the current control values into one shared
 * CallLogSearchData instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Pages.BaseForms;
using Localization.Properties;
using ContentManager;

namespace Pages.CallsLog
{
    public class CallLogFindForm : BaseFindForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox m_MissedCheckBox;
        private System.Windows.Forms.CheckBox m_IncomingCheckBox;
        private System.Windows.Forms.CheckBox m_OutgoingCheckBox;
        private Janus.Windows.CalendarCombo.CalendarCombo _ToDurationCalendarCombo;
        private Janus.Windows.CalendarCombo.CalendarCombo _FromDurationCalendarCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.CheckBox m_TimeSelectCheckBox;
        private Janus.Windows.CalendarCombo.CalendarCombo _FromTimeCalendarCombo;
        private System.Windows.Forms.CheckBox m_MatchCaseCheckBox;
        private System.Windows.Forms.CheckBox m_MatchWholeNameCheckBox;
        private System.Windows.Forms.TextBox m_MatchNameTextBox;
        private Janus.Windows.CalendarCombo.CalendarCombo _ToTimeCalendarCombo;
        private System.Windows.Forms.Button buttonCancel;
        private WinForm.NumericTextBox.PhoneNumTextBox m_MatchPhoneNumberTextBox;
        private System.Windows.Forms.GroupBox m_MatchPhoneNumGroupBox;
        private System.Windows.Forms.GroupBox m_MatchNameGroupBox;
        private System.Windows.Forms.GroupBox m_TypeGroupBox;
        private System.Windows.Forms.GroupBox m_DurationBetweenGroupBox;
        private System.Windows.Forms.CheckBox m_DurationSelectCheckBox;
        private System.Windows.Forms.GroupBox m_TimeBetweenGroupBox;

        /// <summary>
        /// Created on the first read of SData and reused afterwards, so every read returns the same
        /// object refreshed from the controls.
        /// </summary>
        private CallLogSearchData m_SData;

        public CallLogFindForm()
        {
            // InitComboBoxes must run after this, since it sets date ranges and display formats on
            // the combos created here.
            InitializeComponent();
            // Init Calendar Combo
            InitComboBoxes();
        }

        private void PhoneNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }

        private void FindByTimeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableFindNext();
            // Both call-time bounds are editable only while time filtering is ticked;
            // EnableFindNext runs first so the button follows the same checkbox.
            _FromTimeCalendarCombo.Enabled = _ToTimeCalendarCombo.Enabled = m_TimeSelectCheckBox.Checked;
        }

        private void FindByDurationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableFindNext();
            // Same pattern as the time range, applied to the two duration pickers.
            _FromDurationCalendarCombo.Enabled = _ToDurationCalendarCombo.Enabled = m_DurationSelectCheckBox.Checked;
        } 

        /// <summary>
        /// Wired to the outgoing checkbox; the incoming and missed handlers below likewise only
        /// re-evaluate the Find button.
        /// </summary>
        private void DialedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }

        private void RecievedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }

        private void MissedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }

        private void FindButton_Click(object sender, EventArgs e)
        {
            // buttonFind carries DialogResult.OK, so the click would close the dialog; resetting
            // DialogResult to None after a failed check keeps the form open for correction.
            if (IsDataValid())
            {
                OnButtonFindClick();
            }
            else
                DialogResult = DialogResult.None;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            OnButtonCancelClick();
        }

        private void MatchNameTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }
        
        private void MatchNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }     

        #region Implementation of IDispose
        /// <summary>
        /// Releases the designer component container when disposing from code, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Every control's text, position and size come from the form's resource file through
        /// ApplyResources, and each criterion control's change event is wired to a handler that
        /// re-evaluates the Find button; the match-case and whole-name checkboxes have no handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallLogFindForm));
            this.label4 = new System.Windows.Forms.Label();
            this.m_MissedCheckBox = new System.Windows.Forms.CheckBox();
            this.m_IncomingCheckBox = new System.Windows.Forms.CheckBox();
            this.m_OutgoingCheckBox = new System.Windows.Forms.CheckBox();
            this._ToDurationCalendarCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this._FromDurationCalendarCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonFind = new System.Windows.Forms.Button();
            this.m_TimeSelectCheckBox = new System.Windows.Forms.CheckBox();
            this._FromTimeCalendarCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.m_MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MatchWholeNameCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MatchNameTextBox = new System.Windows.Forms.TextBox();
            this.m_MatchPhoneNumberTextBox = new WinForm.NumericTextBox.PhoneNumTextBox();
            this._ToTimeCalendarCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.m_MatchPhoneNumGroupBox = new System.Windows.Forms.GroupBox();
            this.m_MatchNameGroupBox = new System.Windows.Forms.GroupBox();
            this.m_TypeGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DurationBetweenGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DurationSelectCheckBox = new System.Windows.Forms.CheckBox();
            this.m_TimeBetweenGroupBox = new System.Windows.Forms.GroupBox();
            this.m_MatchPhoneNumGroupBox.SuspendLayout();
            this.m_MatchNameGroupBox.SuspendLayout();
            this.m_TypeGroupBox.SuspendLayout();
            this.m_DurationBetweenGroupBox.SuspendLayout();
            this.m_TimeBetweenGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_MissedCheckBox
            // 
            resources.ApplyResources(this.m_MissedCheckBox, "m_MissedCheckBox");
            this.m_MissedCheckBox.Name = "m_MissedCheckBox";
            this.m_MissedCheckBox.UseVisualStyleBackColor = true;
            this.m_MissedCheckBox.CheckedChanged += new System.EventHandler(this.MissedCheckBox_CheckedChanged);
            // 
            // m_IncomingCheckBox
            // 
            resources.ApplyResources(this.m_IncomingCheckBox, "m_IncomingCheckBox");
            this.m_IncomingCheckBox.Name = "m_IncomingCheckBox";
            this.m_IncomingCheckBox.UseVisualStyleBackColor = true;
            this.m_IncomingCheckBox.CheckedChanged += new System.EventHandler(this.RecievedCheckBox_CheckedChanged);
            // 
            // m_OutgoingCheckBox
            // 
            resources.ApplyResources(this.m_OutgoingCheckBox, "m_OutgoingCheckBox");
            this.m_OutgoingCheckBox.Name = "m_OutgoingCheckBox";
            this.m_OutgoingCheckBox.UseVisualStyleBackColor = true;
            this.m_OutgoingCheckBox.CheckedChanged += new System.EventHandler(this.DialedCheckBox_CheckedChanged);
            // 
            // _ToDurationCalendarCombo
            // 
            resources.ApplyResources(this._ToDurationCalendarCombo, "_ToDurationCalendarCombo");
            this._ToDurationCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._ToDurationCalendarCombo.DayIncrement = 0;
            this._ToDurationCalendarCombo.MinuteIncrement = 1;
            this._ToDurationCalendarCombo.MonthIncrement = 0;
            this._ToDurationCalendarCombo.Name = "_ToDurationCalendarCombo";
            this._ToDurationCalendarCombo.SecondIncrement = 1;
            this._ToDurationCalendarCombo.ShowDropDown = false;
            this._ToDurationCalendarCombo.ShowUpDown = true;
            this._ToDurationCalendarCombo.YearIncrement = 0;
            // 
            // _FromDurationCalendarCombo
            // 
            resources.ApplyResources(this._FromDurationCalendarCombo, "_FromDurationCalendarCombo");
            this._FromDurationCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._FromDurationCalendarCombo.DayIncrement = 0;
            this._FromDurationCalendarCombo.MinuteIncrement = 1;
            this._FromDurationCalendarCombo.MonthIncrement = 0;
            this._FromDurationCalendarCombo.Name = "_FromDurationCalendarCombo";
            this._FromDurationCalendarCombo.SecondIncrement = 1;
            this._FromDurationCalendarCombo.ShowDropDown = false;
            this._FromDurationCalendarCombo.ShowUpDown = true;
            this._FromDurationCalendarCombo.YearIncrement = 0;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // buttonFind
            // 
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // m_TimeSelectCheckBox
            // 
            resources.ApplyResources(this.m_TimeSelectCheckBox, "m_TimeSelectCheckBox");
            this.m_TimeSelectCheckBox.Name = "m_TimeSelectCheckBox";
            this.m_TimeSelectCheckBox.UseVisualStyleBackColor = true;
            this.m_TimeSelectCheckBox.CheckedChanged += new System.EventHandler(this.FindByTimeCheckBox_CheckedChanged);
            // 
            // _FromTimeCalendarCombo
            // 
            resources.ApplyResources(this._FromTimeCalendarCombo, "_FromTimeCalendarCombo");
            this._FromTimeCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._FromTimeCalendarCombo.MinuteIncrement = 1;
            this._FromTimeCalendarCombo.Name = "_FromTimeCalendarCombo";
            this._FromTimeCalendarCombo.SecondIncrement = 1;
            this._FromTimeCalendarCombo.ShowDropDown = false;
            this._FromTimeCalendarCombo.ShowUpDown = true;
            // 
            // m_MatchCaseCheckBox
            // 
            resources.ApplyResources(this.m_MatchCaseCheckBox, "m_MatchCaseCheckBox");
            this.m_MatchCaseCheckBox.Name = "m_MatchCaseCheckBox";
            this.m_MatchCaseCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_MatchWholeNameCheckBox
            // 
            resources.ApplyResources(this.m_MatchWholeNameCheckBox, "m_MatchWholeNameCheckBox");
            this.m_MatchWholeNameCheckBox.Name = "m_MatchWholeNameCheckBox";
            this.m_MatchWholeNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_MatchNameTextBox
            // 
            resources.ApplyResources(this.m_MatchNameTextBox, "m_MatchNameTextBox");
            this.m_MatchNameTextBox.Name = "m_MatchNameTextBox";
            this.m_MatchNameTextBox.TextChanged += new System.EventHandler(this.MatchNameTextBox_TextChanged);
            // 
            // m_MatchPhoneNumberTextBox
            // 
            resources.ApplyResources(this.m_MatchPhoneNumberTextBox, "m_MatchPhoneNumberTextBox");
            this.m_MatchPhoneNumberTextBox.Name = "m_MatchPhoneNumberTextBox";
            this.m_MatchPhoneNumberTextBox.TextChanged += new System.EventHandler(this.MatchNumberTextBox_TextChanged);
            // 
            // _ToTimeCalendarCombo
            // 
            resources.ApplyResources(this._ToTimeCalendarCombo, "_ToTimeCalendarCombo");
            this._ToTimeCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._ToTimeCalendarCombo.MinuteIncrement = 1;
            this._ToTimeCalendarCombo.Name = "_ToTimeCalendarCombo";
            this._ToTimeCalendarCombo.SecondIncrement = 1;
            this._ToTimeCalendarCombo.ShowDropDown = false;
            this._ToTimeCalendarCombo.ShowUpDown = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // m_MatchPhoneNumGroupBox
            // 
            this.m_MatchPhoneNumGroupBox.Controls.Add(this.m_MatchPhoneNumberTextBox);
            resources.ApplyResources(this.m_MatchPhoneNumGroupBox, "m_MatchPhoneNumGroupBox");
            this.m_MatchPhoneNumGroupBox.Name = "m_MatchPhoneNumGroupBox";
            this.m_MatchPhoneNumGroupBox.TabStop = false;
            // 
            // m_MatchNameGroupBox
            // 
            this.m_MatchNameGroupBox.Controls.Add(this.m_MatchNameTextBox);
            this.m_MatchNameGroupBox.Controls.Add(this.m_MatchCaseCheckBox);
            this.m_MatchNameGroupBox.Controls.Add(this.m_MatchWholeNameCheckBox);
            resources.ApplyResources(this.m_MatchNameGroupBox, "m_MatchNameGroupBox");
            this.m_MatchNameGroupBox.Name = "m_MatchNameGroupBox";
            this.m_MatchNameGroupBox.TabStop = false;
            // 
            // m_TypeGroupBox
            // 
            this.m_TypeGroupBox.Controls.Add(this.m_MissedCheckBox);
            this.m_TypeGroupBox.Controls.Add(this.m_OutgoingCheckBox);
            this.m_TypeGroupBox.Controls.Add(this.m_IncomingCheckBox);
            resources.ApplyResources(this.m_TypeGroupBox, "m_TypeGroupBox");
            this.m_TypeGroupBox.Name = "m_TypeGroupBox";
            this.m_TypeGroupBox.TabStop = false;
            // 
            // m_DurationBetweenGroupBox
            // 
            this.m_DurationBetweenGroupBox.Controls.Add(this.label4);
            this.m_DurationBetweenGroupBox.Controls.Add(this._FromDurationCalendarCombo);
            this.m_DurationBetweenGroupBox.Controls.Add(this.m_DurationSelectCheckBox);
            this.m_DurationBetweenGroupBox.Controls.Add(this._ToDurationCalendarCombo);
            resources.ApplyResources(this.m_DurationBetweenGroupBox, "m_DurationBetweenGroupBox");
            this.m_DurationBetweenGroupBox.Name = "m_DurationBetweenGroupBox";
            this.m_DurationBetweenGroupBox.TabStop = false;
            // 
            // m_DurationSelectCheckBox
            // 
            resources.ApplyResources(this.m_DurationSelectCheckBox, "m_DurationSelectCheckBox");
            this.m_DurationSelectCheckBox.Name = "m_DurationSelectCheckBox";
            this.m_DurationSelectCheckBox.UseVisualStyleBackColor = true;
            this.m_DurationSelectCheckBox.CheckedChanged += new System.EventHandler(this.FindByDurationCheckBox_CheckedChanged);
            // 
            // m_TimeBetweenGroupBox
            // 
            this.m_TimeBetweenGroupBox.Controls.Add(this.label3);
            this.m_TimeBetweenGroupBox.Controls.Add(this.m_TimeSelectCheckBox);
            this.m_TimeBetweenGroupBox.Controls.Add(this._ToTimeCalendarCombo);
            this.m_TimeBetweenGroupBox.Controls.Add(this._FromTimeCalendarCombo);
            resources.ApplyResources(this.m_TimeBetweenGroupBox, "m_TimeBetweenGroupBox");
            this.m_TimeBetweenGroupBox.Name = "m_TimeBetweenGroupBox";
            this.m_TimeBetweenGroupBox.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TimeBetweenGroupBox);
            this.Controls.Add(this.m_MatchNameGroupBox);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.m_MatchPhoneNumGroupBox);
            this.Controls.Add(this.m_TypeGroupBox);
            this.Controls.Add(this.m_DurationBetweenGroupBox);
            this.Name = "CallLogFindForm";
            this.m_MatchPhoneNumGroupBox.ResumeLayout(false);
            this.m_MatchPhoneNumGroupBox.PerformLayout();
            this.m_MatchNameGroupBox.ResumeLayout(false);
            this.m_MatchNameGroupBox.PerformLayout();
            this.m_TypeGroupBox.ResumeLayout(false);
            this.m_TypeGroupBox.PerformLayout();
            this.m_DurationBetweenGroupBox.ResumeLayout(false);
            this.m_DurationBetweenGroupBox.PerformLayout();
            this.m_TimeBetweenGroupBox.ResumeLayout(false);
            this.m_TimeBetweenGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Each get overwrites the stored criteria with the current control state, so a read after
        /// the dialog closes reflects what the user left on screen, even for sections whose
        /// checkbox is off.
        /// </summary>
        public CallLogSearchData SData
        {
            get
            {
                if (m_SData == null)
                {
                    m_SData = new CallLogSearchData();
                }
                UpdateSearchSettings();
                return m_SData;
            }
        }


        #region Methods
        /// <summary>
        /// Duration pickers show only HH:mm:ss because a call length is held in the time-of-day
        /// part of a DateTime, while the call-time pickers use the configured short-date long-time
        /// pattern; all four share the configured minimum and maximum dates.
        /// </summary>
        private void InitComboBoxes()
        {
            _ToDurationCalendarCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
            _ToDurationCalendarCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
            _ToDurationCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _ToDurationCalendarCombo.CustomFormat = "HH:mm:ss";

            _FromDurationCalendarCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
            _FromDurationCalendarCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
            _FromDurationCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _FromDurationCalendarCombo.CustomFormat = "HH:mm:ss";

            _FromTimeCalendarCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
            _FromTimeCalendarCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;           
            _FromTimeCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _FromTimeCalendarCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortDateLongTimePattern;

            _ToTimeCalendarCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
            _ToTimeCalendarCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
            _ToTimeCalendarCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _ToTimeCalendarCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortDateLongTimePattern;
        }

        private bool IsDataValid()
        {
            // Only ticked ranges are checked, so an unticked range may be inverted and still pass;
            // equal bounds are accepted.
            if (m_DurationSelectCheckBox.Checked)
            {
                // Durations compare TimeOfDay only and ignore the date part: from 00:05:00 and to
                // 00:02:30 gives 300 s > 150 s, so the error is shown.
                if (_FromDurationCalendarCombo.Value.TimeOfDay > _ToDurationCalendarCombo.Value.TimeOfDay)
                {
                    MessageBox.Show(string.Format(Resources.g_strValueMustBeBigger, m_DurationBetweenGroupBox.Text, Resources.g_strEnd,
                        Resources.g_strStart), ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                    return false;
                }
            }
            if (m_TimeSelectCheckBox.Checked)
            {
                // Call times compare the full date and time, so a later date with an earlier clock
                // time still counts as bigger.
                if (_FromTimeCalendarCombo.Value > _ToTimeCalendarCombo.Value)
                {
                    MessageBox.Show(string.Format(Resources.g_strValueMustBeBigger, m_TimeBetweenGroupBox.Text, Resources.g_strEnd,
                        Resources.g_strStart), ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        protected override void EnableFindNext()
        {
            // Find is enabled when any call type or range is ticked or either match text is
            // non-empty; with everything cleared it turns off.
            buttonFind.Enabled = m_OutgoingCheckBox.Checked ||
                m_IncomingCheckBox.Checked ||
                m_MissedCheckBox.Checked ||
                m_TimeSelectCheckBox.Checked ||
                m_DurationSelectCheckBox.Checked ||
                !String.IsNullOrEmpty(m_MatchNameTextBox.Text) ||
                !String.IsNullOrEmpty(m_MatchPhoneNumberTextBox.Text);
        }

        /// <summary>
        /// Copies every value unconditionally, including both ranges when their checkboxes are off,
        /// so consumers must consult SearchCallTime and SearchCallDuration to know which ranges
        /// apply; it needs m_SData already created, which SData ensures.
        /// </summary>
        private void UpdateSearchSettings()
        {
            m_SData.SearchCallTime = m_TimeSelectCheckBox.Checked;
            m_SData.SearchCallDuration = m_DurationSelectCheckBox.Checked;

            //Match Settings
            m_SData.PhoneNumber = m_MatchPhoneNumberTextBox.Text;
            m_SData.Name = m_MatchNameTextBox.Text;
            m_SData.NameMatchWhole = m_MatchWholeNameCheckBox.Checked;
            m_SData.NameMatchCase = m_MatchCaseCheckBox.Checked; 
            
            //Time Settings
            m_SData.CallTimeFrom = _FromTimeCalendarCombo.Value;
            m_SData.CallTimeTo = _ToTimeCalendarCombo.Value;

            //Duration Settings   
            m_SData.CallDurationFrom = _FromDurationCalendarCombo.Value.TimeOfDay;
            m_SData.CallDurationTo = _ToDurationCalendarCombo.Value.TimeOfDay;

            //Type Calls Settings
            m_SData.DialedCallsMatch = m_OutgoingCheckBox.Checked;
            m_SData.ReceivedCallsMatch = m_IncomingCheckBox.Checked;
            m_SData.MissedCallsMatch = m_MissedCheckBox.Checked;
        }

        #endregion
    }

}
