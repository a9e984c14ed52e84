/*
 * Find dialog for text messages. It gathers search criteria from a message-text box, a
 * phone-number box and an optional date range. The Find Next button stays enabled only while at
 * least one criterion is set. A click checks that the date range is ordered before the base form's
 * find handler runs. Callers read the criteria through SData, which copies the current control
 * values into one reused object.
 */
using System;
using System.Windows.Forms;
using Pages.BaseForms;
using ContentManager;
using Localization.Properties;
using Pages.Search;

namespace Pages.SMS
{
    public partial class SMSFindForm : BaseFindForm
    {
        /// <summary>
        /// Created lazily on the first read of SData and reused afterwards.
        /// </summary>
        SMSSearchData m_SData = null;

        public SMSSearchData SData 
        {
            // Every read refreshes the object from the controls, so it always reflects what the
            // dialog shows at that moment.
            get 
            {
                if (m_SData == null)
                    m_SData = new SMSSearchData();

                UpdateSearchSettings();
                return m_SData;
            }
        }

        /// <summary>
        /// Requires m_SData to be non-null, which the SData getter ensures before calling this.
        /// </summary>
        private void UpdateSearchSettings()
        {
            m_SData.Text = m_TextMessageTextBox.Text;
            m_SData.TextMatchCase = m_MatchCaseCheckBox.Checked;
            m_SData.TextMatchWhole = m_MatchWholeWordCheckBox.Checked;
            m_SData.PhoneNumber = m_PhoneNumberTextBox.Text;
            m_SData.SearchDate = m_TimeSelectCheckBox.Checked;
            m_SData.DateTimeFrom = _FromDateCalCombo.Value;
            m_SData.DateTimeTo = _ToDateCalCombo.Value;
        }

        protected override void EnableFindNext()
        {
            // For example, with the date box unchecked and both text boxes empty, the button is
            // disabled; typing one character in either box enables it.
            buttonFindNext.Enabled = m_TimeSelectCheckBox.Checked || (!string.IsNullOrEmpty(m_PhoneNumberTextBox.Text) || !string.IsNullOrEmpty(m_TextMessageTextBox.Text));
        }

        /// <summary>
        /// Runs after InitializeComponent, so the custom pattern replaces the LongTime format set
        /// in the designer.
        /// </summary>
        private void InitComboBoxes()
        {
            _ToDateCalCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
            _ToDateCalCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
            _ToDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _ToDateCalCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortDateLongTimePattern;
            _FromDateCalCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
            _FromDateCalCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
            _FromDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _FromDateCalCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortDateLongTimePattern;
        }

        private bool IsDataValid()
        {
            // The check applies only when date search is on. Equal start and end values pass.
            if (m_TimeSelectCheckBox.Checked && (_FromDateCalCombo.Value > _ToDateCalCombo.Value))
            {
                MessageBox.Show(
                    string.Format(Resources.g_strValueMustBeBigger, m_TimeBetweenGroupBox.Text, Resources.g_strEnd, Resources.g_strStart),
                    ContentManager.Configuration.AppConfig.Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand
                    );

                return false;
            }

            return true;
        }

        /// <summary>
        /// SMSFindForm Constructor
        /// </summary>
        public SMSFindForm()
        {
            InitializeComponent();
            InitComboBoxes();
        }

        #region Events

        private void FindNextButton_Click(object sender, EventArgs e)
        {
            if (IsDataValid())
            {
                OnButtonFindClick();
            }
        }

        private void FindByDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Both date pickers follow the checkbox, and the button state is then re-evaluated.
            _FromDateCalCombo.Enabled = _ToDateCalCombo.Enabled = m_TimeSelectCheckBox.Checked;
            EnableFindNext();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            OnButtonCancelClick();
        }

        private void NumberTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }

        private void MessageTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableFindNext();
        }

        #endregion
    }
}
