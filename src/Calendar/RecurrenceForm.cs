/*
 * Runs a modal dialog that edits an appointment's recurrence pattern. It covers the daily, weekly,
 * monthly or yearly rule, the range of recurrence, and the start time, end time and duration of
 * each occurrence. The constructor fills the lists, loads the dates and any existing pattern into
 * the controls, and only then sets bComboDataInit, which lets the duration and time handlers
 * react. The pattern radio handlers show their group and copy values from RP, while the duration,
 * start-time and end-time handlers keep the end equal to start plus duration, using TextToTimeSpan
 * and TimeSpanToUserFriendly to convert between text and TimeSpan. On OK, ValidateUserInput checks
 * the entries, GetRP builds a new pattern into RP, and bDataValid lets the closing handler keep
 * the dialog open after an error. Remove clears RP and closes with Abort, and read-only mode turns
 * off every input and OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Janus.Windows.Schedule;
using ContentManager.Configuration;
using Logger;

namespace Pages.Calendar
{
    /// <summary>
    /// Dialog for editing the recurrence pattern of an appointment.
    /// </summary>
    public class RecurrenceForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once the combo boxes have been filled, enables the duration handlers.
        /// </summary>
        private bool bComboDataInit;
        /// <summary>
        /// Set while the duration is being applied to the time controls.
        /// </summary>
        private bool bDurationEdit;

        #region --- Designer fields ---
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox m_YearlyOccurrenceComboBox;
        private WinForm.NumericTextBox m_YearlyDayOfMonthTextBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox m_YearlyDayOfWeekComboBox;
        private System.Windows.Forms.RadioButton m_YearNthRadioBtn;
        private System.Windows.Forms.GroupBox grbRecurrenceRange;
        private System.Windows.Forms.RadioButton m_NoEndDateRadioBtn;
        /// <summary>
        /// Holds the first day of the recurrence range; SetStartEndCombos gives it the same value
        /// as _StartTimeCalCombo, and GetRP assigns its value as the pattern start before asking
        /// for the first occurrence.
        /// </summary>
        private Janus.Windows.CalendarCombo.CalendarCombo _RecurrStartDateCalCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton m_EndDateRadioBtn;
        private Janus.Windows.CalendarCombo.CalendarCombo _RecurrEndDateCalCombo;
        /// <summary>
        /// Month list for the yearly day-of-month mode; its items carry month numbers 1 to 12, so
        /// an item's index is its month minus one.
        /// </summary>
        private System.Windows.Forms.ComboBox m_MonthOfYearComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox m_MonthlyDayWeekComboBox;
        /// <summary>
        /// Interval box for the monthly nth-weekday mode; ValidateUserInput accepts only 1 to 12
        /// here.
        /// </summary>
        private WinForm.NumericTextBox m_MonthNthIntervalTextBox;
        /// <summary>
        /// Month list for the yearly nth-weekday mode, filled with the same items in the same order
        /// as m_MonthOfYearComboBox.
        /// </summary>
        private System.Windows.Forms.ComboBox m_MonthOfYearNthComboBox;
        private System.Windows.Forms.GroupBox grbYearlyPattern;
        private WinForm.NumericTextBox m_MonthlyIntervalTextBox;
        private System.Windows.Forms.GroupBox grbDailyPattern;
        private WinForm.NumericTextBox m_DailyIntervalTextBox;
        private System.Windows.Forms.RadioButton m_DailyIntervalRadioBtn;
        private System.Windows.Forms.RadioButton m_WeekDayRadioBtn;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton m_WeekendDayRadioBtn;
        private System.Windows.Forms.ComboBox m_MonthlyOccurrenceComboBox;
        private System.Windows.Forms.GroupBox grbWeeklyPattern;
        private System.Windows.Forms.CheckBox m_MondayChkBox;
        private WinForm.NumericTextBox m_WeeklyIntervalTextBox;
        private System.Windows.Forms.CheckBox m_TuesdayChkBox;
        private System.Windows.Forms.CheckBox m_WednesdayChkBox;
        private System.Windows.Forms.CheckBox m_SundayChkBox;
        private System.Windows.Forms.CheckBox m_ThursdayChkBox;
        private System.Windows.Forms.CheckBox m_SaturdayChkBox;
        private System.Windows.Forms.CheckBox m_FridayChkBox;
        private System.Windows.Forms.Label m_ReccEveryLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox grbMonthlyPattern;
        private System.Windows.Forms.Label label5;
        private WinForm.NumericTextBox m_DayOfMonthTextBox;
        private System.Windows.Forms.RadioButton m_DayOfMonthRadioBtn;
        private System.Windows.Forms.RadioButton m_MonthNthRadioBtn;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox grbPattern;
        private System.Windows.Forms.RadioButton m_WeeklyRadioBtn;
        private System.Windows.Forms.RadioButton m_DailyRadioBtn;
        private System.Windows.Forms.RadioButton m_MonthlylyRadioBtn;
        private System.Windows.Forms.RadioButton m_YearlyRadioBtn;
        private System.Windows.Forms.GroupBox grbAppointmentTime;
        /// <summary>
        /// Start of each occurrence; it keeps a full date and time, but the InitComboBoxes overload
        /// limits it to the single day of the recurrence start, so only the time of day can change.
        /// </summary>
        private Janus.Windows.CalendarCombo.CalendarCombo _StartTimeCalCombo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// End of each occurrence; its range runs from the start day's midnight to TS_MaxDuration
        /// later, so an occurrence may end on a later day.
        /// </summary>
        private Janus.Windows.CalendarCombo.CalendarCombo _EndTimeCalCombo;
        private System.Windows.Forms.Button m_RemoveRecurrBtn;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton m_MonthOfYearRadioBtn;
        private WinForm.NumericTextBox m_YearlyIntervalTextBox;
        private System.Windows.Forms.Label m_RecurrEveryLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label m_DurationLabel;
        /// <summary>
        /// Editable duration box with no drop-down-list style: the user may pick a preset or type
        /// free text, which TextToTimeSpan parses; a valid entry moves the end time.
        /// </summary>
        private System.Windows.Forms.ComboBox m_DurationComboBox;
        #endregion

        /// <summary>
        /// Recurrence pattern for the appointment specified in the control's constructor,
        /// </summary>
        public RecurrencePattern RP { get; set; }
        /// <summary>
        /// Data valid flag used to flag if the Recurrence are still to be edited when pressing OK button.
        /// </summary>
        private bool bDataValid = true;

        #region --- Constructors, Destructor ---
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_RP">
        /// Existing recurrence pattern
        /// </param>
        public RecurrenceForm(
            RecurrencePattern _RP,
            bool _bReadOnly,
    bool SingleEvOutOfSeries,
            DateTime _RecStartDate,
            DateTime _RecEndDate,
            DateTime _AppEndDate
            )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Sets the display formats and the wide MinDate/MaxDate of the four date controls;
            // Init later calls the overload that narrows the two time controls, so this call must
            // come first or it would widen them again.
            InitComboBoxes();

            // RP must be set before Init, because the radio handlers that Init triggers read RP to
            // fill their groups.
            RP = _RP;
            Init(RP,
                 _RecStartDate,
                 _RecEndDate,
                 _AppEndDate);

            if ( _bReadOnly )
            {
                // Read-only mode turns off every input, the remove button and OK, leaving Cancel
                // as the way out.
                DisableControls();
            }
            else
            {
                // Removing is offered only for an existing pattern and only when the caller has
                // not flagged a single event out of the series; this replaces the value Init set.
                m_RemoveRecurrBtn.Enabled = (null != _RP && !SingleEvOutOfSeries);
            }

            // Set last: until here the duration and time handlers return at once, so the values
            // Init loads do not set off end-time or duration-text recalculation.
            bComboDataInit = true;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call; the base form
            // then releases its own resources in every case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region --- Controls's event handler ---
        /// <summary>
        /// OK Button's event handler.
        /// If the user input is valid the Recurrence Dialog will exit, independantly
        /// of the Recurrence pattern original status.
        /// </summary>
        private void btnOK_Click(
            Object sender,
            System.EventArgs e)
        {
            try
            {
                // The wait cursor shows while validating and building; the finally block restores
                // the default cursor on every path.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // The result is kept in bDataValid because the button's OK DialogResult closes the
                // form after this handler, and OnForm_Closing reads the flag to cancel that close
                // when the input is invalid.
                if (!(bDataValid = ValidateUserInput()))
                {
                    // RP is left as it was, and the closing handler keeps the dialog open so the
                    // user can correct the entry.
                    return;
                }
                // RP is replaced only after GetRP returns; if GetRP throws, RP keeps its previous
                // pattern.
                RP = GetRP();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace of any failure from validation or building.
                Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace, new object[0]);
                // Switching the result to Cancel lets the closing handler close the dialog, and
                // the caller does not take a pattern.
                this.DialogResult = DialogResult.Cancel;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Cancel Button's event handler.
        /// </summary>
        private void btnCancel_Click(
            Object sender,
            System.EventArgs e)
        {
        }
        /// <summary>
        /// RemoveRecurrBtn's event handler.
        /// </summary>
        private void OnRemoveRecurrBtn_Click(
            Object sender,
            System.EventArgs e)
        {
            // A null RP with an Abort result tells the caller to drop the recurrence; Abort
            // replaces the OK result the button carries from the designer, so the closing handler
            // does not block it.
            RP = null;
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }
        /// <summary>
        /// Form's FormClosing's event handler.
        /// </summary>
        private void OnForm_Closing(
            object sender,
            FormClosingEventArgs e)
        {
            // Blocks closing only for an OK result after failed validation; Cancel, Abort and the
            // close box always close. For example, OK on a weekly pattern with no weekday checked
            // leaves bDataValid false, and the form stays open.
            e.Cancel = (DialogResult.OK == this.DialogResult && !bDataValid);
        }
        /// <summary>
        /// DailyRadioBtn's CheckedChanged's event handler.
        /// </summary>
        private void OnDailyRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            // Only the checked pattern's group is visible; each pattern radio handler sets its own
            // group's visibility, so unchecking one hides it.
            grbDailyPattern.Visible = m_DailyRadioBtn.Checked;

            if ( m_DailyRadioBtn.Checked && null != RP )
            {
                // The interval is loaded whatever the daily mode, so the box shows RP.Interval
                // even for weekday or weekend patterns.
                m_DailyIntervalTextBox.Text = RP.Interval.ToString();

                // A mode not listed leaves the daily sub-option as the designer or the user last
                // set it.
                switch ( RP.DailyRecurrenceMode )
                {
                    default:
                        break;
                    case Janus.Windows.Schedule.DailyRecurrenceMode.Interval:
                        m_DailyIntervalRadioBtn.Checked = true;
                        break;
                    case Janus.Windows.Schedule.DailyRecurrenceMode.Weekday:
                        m_WeekDayRadioBtn.Checked = true;
                        break;
                    case Janus.Windows.Schedule.DailyRecurrenceMode.Weekend:
                        m_WeekendDayRadioBtn.Checked = true;
                        break;
                }
            }
        }
        /// <summary>
        /// WeeklyRadioBtn's CheckedChanged's event handler.
        /// </summary>
        private void OnWeeklyRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            grbWeeklyPattern.Visible = m_WeeklyRadioBtn.Checked;

            if ( m_WeeklyRadioBtn.Checked )
            {
                // An existing pattern supplies the interval and the checked days; a new pattern
                // gets Sunday checked, so at least one weekday is set, as ValidateUserInput
                // requires.
                if ( null != RP )
                {
                    m_WeeklyIntervalTextBox.Text = RP.Interval.ToString();
                    SetWeekDays();
                }
                else
                {
                    m_SundayChkBox.Checked = true;
                }
            }
        }
        /// <summary>
        /// MonthlylyRadioBtn's CheckedChanged's event handler.
        /// </summary>
        private void OnMonthlylyRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            grbMonthlyPattern.Visible = m_MonthlylyRadioBtn.Checked;

            if ( m_MonthlylyRadioBtn.Checked && null != RP )
            {
                // The day-of-week index is found by value because the list begins with an all-days
                // entry; an index found in the monthly list also fits the yearly one, since both
                // lists are filled in the same order.
                m_MonthlyDayWeekComboBox.SelectedIndex = GetDayOfWeekComboIndex(
                    m_MonthlyDayWeekComboBox,
                    RP.DayOfWeek
                    );
                // Selects the occurrence by its integer value minus one, which expects the list
                // order First, Second, Third, Fourth, Last to follow those values.
                m_MonthlyOccurrenceComboBox.SelectedIndex = (int)RP.OccurrenceInMonth - 1;
                m_DayOfMonthTextBox.Text
                    = RP.DayOfMonth.ToString();
                // Both monthly interval boxes get the same value, so switching between
                // day-of-month and nth-weekday keeps the interval.
                m_MonthlyIntervalTextBox.Text = m_MonthNthIntervalTextBox.Text
                    = RP.Interval.ToString();
            }

            // Called directly because the sub-option radio may already be in its final state, and
            // WinForms raises no CheckedChanged when Checked is set to its current value; this
            // keeps the nth controls' enabled state in line with the radio.
            OnMonthNthRadioBtn_CheckedChanged(null, null);
        }
        /// <summary>
        /// YearlyRadioBtn's CheckedChanged's event handler.
        /// </summary>
        private void OnYearlyRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            grbYearlyPattern.Visible = m_YearlyRadioBtn.Checked;

            if ( m_YearlyRadioBtn.Checked && null != RP )
            {
                // The interval, day and month are loaded into the controls of both yearly modes,
                // so either mode opens with the stored values.
                m_YearlyIntervalTextBox.Text = RP.Interval.ToString();
                m_YearlyDayOfMonthTextBox.Text = RP.DayOfMonth.ToString();
                m_YearlyDayOfWeekComboBox.SelectedIndex = GetDayOfWeekComboIndex(
                    m_YearlyDayOfWeekComboBox,
                    RP.DayOfWeek
                    );
                // The month number minus one gives the index in both month lists; MonthOfYear 3
                // selects index 2, the third month.
                m_MonthOfYearComboBox.SelectedIndex = RP.MonthOfYear - 1;
                m_MonthOfYearNthComboBox.SelectedIndex = RP.MonthOfYear - 1;
                m_YearlyOccurrenceComboBox.SelectedIndex = (int)RP.OccurrenceInMonth - 1;
            }

            // Same reason as in the monthly handler: keeps the nth controls' enabled state matched
            // to m_YearNthRadioBtn.
            OnYearNthRadioBtn_CheckedChanged(null, null);
        }
        /// <summary>
        /// MonthNthRadioBtn's CheckedChanged's event handler.
        /// In turn, the event will fire for all the checked/unchecked attribute changing
        /// occurrence thus is the reason to
        /// set the Enabled property of the controls within the container in one shot...
        /// </summary>
        private void OnMonthNthRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            // The occurrence, weekday and interval controls of the nth-weekday mode are enabled
            // exactly when that mode is checked; the day-of-month handler handles the other mode's
            // controls.
            m_MonthlyOccurrenceComboBox.Enabled =
            m_MonthlyDayWeekComboBox.Enabled =
            m_MonthNthIntervalTextBox.Enabled =
            m_MonthNthIntervalTextBox.Enabled =
                m_MonthNthRadioBtn.Checked;
        }
        /// <summary>
        /// MonthOfYearRadioBtn's CheckedChanged's event handler.
        /// In turn, the event will fire for all the checked/unchecked attribute changing
        /// occurrence thus is the reason to
        /// set the Enabled property of the controls within the container in one shot...
        /// </summary>
        private void OnMonthOfYearRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            // The month list and day box of the yearly day-of-month mode are usable only while
            // that mode is checked; the nth handler covers the other three yearly controls.
            m_MonthOfYearComboBox.Enabled =
            m_YearlyDayOfMonthTextBox.Enabled =
                m_MonthOfYearRadioBtn.Checked;
        }
        /// <summary>
        /// YearNthRadioBtn's CheckedChanged's event handler.
        /// In turn, the event will fire for all the checked/unchecked attribute changing
        /// occurrence thus is the reason to
        /// set the Enabled property of the controls within the container in one shot...
        /// </summary>
        private void OnYearNthRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            // The occurrence, weekday and month lists of the yearly nth-weekday mode follow
            // m_YearNthRadioBtn.
            m_YearlyOccurrenceComboBox.Enabled =
            m_YearlyDayOfWeekComboBox.Enabled =
            m_MonthOfYearNthComboBox.Enabled =
                m_YearNthRadioBtn.Checked;
        }
        /// <summary>
        /// DayOfMonthRadioBtn's CheckedChanged's event handler.
        /// In turn, the event will fire for all the checked/unchecked attribute changing
        /// occurrence thus is the reason to
        /// set the Enabled property of the controls within the container in one shot...
        /// </summary>
        private void OnDayOfMonthRadioBtn_CheckedChanged(
            Object sender,
            System.EventArgs e)
        {
            // The day and interval boxes of the monthly day-of-month mode follow
            // m_DayOfMonthRadioBtn.
            m_MonthlyIntervalTextBox.Enabled =
            m_MonthlyIntervalTextBox.Enabled =
            m_DayOfMonthTextBox.Enabled =
                m_DayOfMonthRadioBtn.Checked;
        }
        /// <summary>
        /// RecurringRangeRadioBtn's CheckedChanged's event handler.
        /// In turn, the event will fire for all the checked/unchecked attribute changing
        /// occurrence thus is the reason to
        /// set the Enabled property of the controls within the container in one shot...
        /// </summary>
        private void OnReccRangeCheckBox_CheckedChanged(
            object sender,
            System.EventArgs e)
        {
            // The end-date picker is usable only when the end-date option is chosen; both radios
            // sit in one group, so a call from either one leaves the picker in the right state.
            _RecurrEndDateCalCombo.Enabled = !m_NoEndDateRadioBtn.Checked && m_EndDateRadioBtn.Checked;
        }
        /// <summary>
        /// Event handler for both RecurrEndDate & RecurrStartDate
        /// </summary>
        private void OnReccStartDateCalCombo_ValueChanged(
            Object sender,
            System.EventArgs e)
        {
            // Pushes the range end forward when a new start passes it, leaving the end between one
            // and two days after the start. Example: start moved to day 10 at 00:00 while the end
            // is day 7 at 12:00; the 2.5-day gap rounds up to 3, plus 1 gives 4, and the end
            // becomes day 11 at 12:00.
            if (_RecurrStartDateCalCombo.Value > _RecurrEndDateCalCombo.Value)
            {
                TimeSpan TS_Diff = _RecurrStartDateCalCombo.Value - _RecurrEndDateCalCombo.Value;
                TS_Diff = TimeSpan.FromDays(Math.Ceiling(TS_Diff.TotalDays)) + TimeSpan.FromDays(1);
                _RecurrEndDateCalCombo.Value = _RecurrEndDateCalCombo.Value.Add(TS_Diff);
            }
        }
        /// <summary>
        /// Event handler for both RecurrEndDate & RecurrStartDate combo box leave event handler
        /// </summary>
        private void OnReccDateCalCombo_Leave(object sender, System.EventArgs e)
        {
            // Leaving either range date while the start is after the end reports the problem.
            // Unlike ValidateUserInput, this compares the full values, time of day included.
            if (_RecurrStartDateCalCombo.Value > _RecurrEndDateCalCombo.Value)
            {
                // Fills the shared "value must be bigger" text with the captions of the range
                // group, the end option and the start label.
                string strTxt = string.Format(Localization.Properties.Resources.g_strValueMustBeBigger,
                                               grbRecurrenceRange.Text,
                                               m_EndDateRadioBtn.Text,
                                               label3.Text);
                // Focus moves to the end picker before the message box opens, so the user returns
                // to the field that needs changing.
                _RecurrEndDateCalCombo.Focus();
                MessageBox.Show(strTxt, ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Checks input to see if valid timespan otherwise displays error message
        /// Common code for the leave event & selectedindexchanged  event
        /// </summary>
        private void OnDurationComboBox_Leave(
            object sender,
            System.EventArgs e)
        {
            // Runs when the box is left and, through the selection handler, when a preset is
            // picked; it does nothing during construction.
            if (!bComboDataInit)
            {
                return;
            }
            // Guards against re-entry: setting the end time or the combo text below raises events
            // that call back here or into OnEndTimeCalCombo_ValueChanged, which also returns while
            // this flag is set.
            if (bDurationEdit)
            {
                return;
            }
            bDurationEdit = true;

            TimeSpan TS;
            // The text is parsed into a TimeSpan and, if valid, rendered again in the standard
            // wording. Example: "90 min" parses to 90 minutes and renders as "1.5" followed by the
            // resource word for hours.
            bool bInvalidInput = (false == TextToTimeSpan(m_DurationComboBox.Text, out TS));
            string strInputText = (bInvalidInput) ? string.Empty : TimeSpanToUserFriendly(TS);
            // Invalid text, such as text starting with a letter, shows a warning, keeps focus in
            // the box and leaves the end time as it was.
            if (bInvalidInput)
            {
                MessageBox.Show(Localization.Properties.Resources.g_strInvalidRecurrencePattern,
                                ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                m_DurationComboBox.Focus();
            }
            else
            {
                DateTime StartDateTime = _StartTimeCalCombo.Value;
                // The end becomes start plus the parsed duration: a start of 09:00 with 90 minutes
                // gives 10:30. The comparison avoids assigning an equal value.
                if (_EndTimeCalCombo.Value != StartDateTime.Add(TS))
                {
                    _EndTimeCalCombo.Value = StartDateTime.Add(TS);
                }
                // The text is rewritten only when the standard wording differs, ignoring case, so
                // input already in that form stays as typed.
                if (!string.IsNullOrEmpty(strInputText) &&
                    0 != string.Compare(strInputText, m_DurationComboBox.Text, true))
                {
                    m_DurationComboBox.Text = TimeSpanToUserFriendly(TS);
                }
            }
            // Cleared at the end so later edits are handled again.
            bDurationEdit = false;
        }
        /// <summary>
        /// selectedindexchanged event of the duration combo box
        /// </summary>
        private void OnDurationComboBox_SelectedIndexChanged(
            object sender,
            System.EventArgs e)
        {
            if (!bComboDataInit)
            {
                return;
            }
            // Picking a preset is handled like leaving the box; Leave parses the box's Text, not
            // the selected item's TimeSpan value.
            OnDurationComboBox_Leave(sender, e);
        }
        /// <summary>
        /// Start of date time control
        /// </summary>
        private void OnStartTimeCalCombo_ValueChanged(
            object sender,
            System.EventArgs e)
        {
            if (!bComboDataInit)
            {
                return;
            }
            // Keeps the end from falling before the start while the start moves.
            if (_EndTimeCalCombo.Value < _StartTimeCalCombo.Value)
            {
                _EndTimeCalCombo.Value = _StartTimeCalCombo.Value;
            }
            // Get the duration entered in the combo
            TimeSpan outTS;
            // Reapplies the duration from the combo text so the occurrence keeps its length:
            // moving the start from 09:00 to 10:00 with a one-hour duration puts the end at 11:00.
            // Text that does not parse yields zero, so the end then equals the start.
            TextToTimeSpan(m_DurationComboBox.Text, out outTS);
            // This assignment raises OnEndTimeCalCombo_ValueChanged, which rewrites the duration
            // text in the standard wording from the new end minus start.
            _EndTimeCalCombo.Value = _StartTimeCalCombo.Value.Add(outTS);
        }
        /// <summary>
        /// End of date time control
        /// </summary>
        private void OnEndTimeCalCombo_ValueChanged(
            object sender,
            System.EventArgs e)
        {
            if (!bComboDataInit)
            {
                return;
            }
            // Returns while OnDurationComboBox_Leave is applying a duration, so the duration text
            // is not rewritten in the middle of that update.
            if (bDurationEdit)
            {
                return;
            }
            // An end before the start snaps to the start, giving a zero duration.
            if (_EndTimeCalCombo.Value < _StartTimeCalCombo.Value)
            {
                _EndTimeCalCombo.Value = _StartTimeCalCombo.Value;
            }
            // Example: a start of 09:00 and an end of 11:15 give 135 minutes; 15 is a whole
            // quarter hour, so the box shows 2.25 with the resource word for hours.
            m_DurationComboBox.Text = TimeSpanToUserFriendly(_EndTimeCalCombo.Value - _StartTimeCalCombo.Value);
        }
        #endregion
        #region --- Helper methods ---
        /// <summary>
        /// Loads comboboxes with data
        /// </summary>
        private void InitComboBoxes()
        {
            // All four date controls get the same wide limits from DateTimePattern; the range
            // dates show the short date pattern and the two time controls the short time pattern.
            _RecurrStartDateCalCombo.MaxDate = DateTimePattern.MaxDate;
            _RecurrStartDateCalCombo.MinDate = DateTimePattern.MinDate;
            _RecurrStartDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _RecurrStartDateCalCombo.CustomFormat = DateTimePattern.ShortDatePattern;

            _RecurrEndDateCalCombo.MaxDate = DateTimePattern.MaxDate;
            _RecurrEndDateCalCombo.MinDate = DateTimePattern.MinDate;
            _RecurrEndDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _RecurrEndDateCalCombo.CustomFormat = DateTimePattern.ShortDatePattern;

            _StartTimeCalCombo.MaxDate = DateTimePattern.MaxDate;
            _StartTimeCalCombo.MinDate = DateTimePattern.MinDate;
            _StartTimeCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _StartTimeCalCombo.CustomFormat = DateTimePattern.ShortTimePattern;

            _EndTimeCalCombo.MaxDate = DateTimePattern.MaxDate;
            _EndTimeCalCombo.MinDate = DateTimePattern.MinDate;
            _EndTimeCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            _EndTimeCalCombo.CustomFormat = DateTimePattern.ShortTimePattern;

        }

        /// <summary>
        /// Sets the job's data in the control's respective aesthetics
        /// </summary>
        private void Init(
            RecurrencePattern _RP,
            DateTime _RecStartDate,
            DateTime _RecEndDate,
            DateTime _AppEndDate)
        {
            // Fills the lists and narrows the time controls to the start day before any value is
            // set, so SetStartEndCombos assigns values inside those limits.
            InitComboBoxes(_RecStartDate, _AppEndDate);
            // The dates are placed before SetFormData, which may then replace the range end with
            // the stored pattern end date.
            SetStartEndCombos(_RecStartDate,
                              _RecEndDate,
                              _AppEndDate);

            // An existing pattern supplies its settings; a new one starts as weekly with no end
            // date.
            if (null != _RP)
            {
                SetFormData(_RP);
            }
            else
            {
                // The designer has already checked both radios, so this raises no CheckedChanged;
                // the handlers are called directly instead.
                m_NoEndDateRadioBtn.Checked = m_WeeklyRadioBtn.Checked = true;
                OnWeeklyRadioBtn_CheckedChanged(null, null);
                // A new pattern has nothing to remove; the constructor sets the button again when
                // not read-only.
                m_RemoveRecurrBtn.Enabled = false;
            }
            // The duration text comes from the appointment end minus the recurrence start: 09:00
            // to 10:30 shows 1.5 hours. bComboDataInit is still false here, so this does not move
            // the end time.
            m_DurationComboBox.Text = TimeSpanToUserFriendly(_AppEndDate - _RecStartDate);
            // Brings the end-date picker's enabled state into line with the range radios.
            OnReccRangeCheckBox_CheckedChanged(null, null);
        }

        /// <summary>
        /// Sets the start and end dates of the appointment.
        /// </summary>
        private void SetStartEndCombos(DateTime _RecStartDate, DateTime _RecEndDate, DateTime _AppEndDate)
        {

            // An end before the start leaves all four controls at their earlier values.
            if (_RecEndDate < _RecStartDate)
            {
                return;
            }
            // The range start and the start time share one value; the time control shows only the
            // time part but carries the date used whenever end minus start is taken.
            _RecurrStartDateCalCombo.Value = _StartTimeCalCombo.Value = _RecStartDate;
            _RecurrEndDateCalCombo.Value = _RecEndDate;
            // The end time takes the appointment end, which may fall on a later day up to
            // TS_MaxDuration after the start day's midnight.
            _EndTimeCalCombo.Value = _AppEndDate;
        }

        /// <summary>
        /// Initializes combo data
        /// </summary>
        private void InitComboBoxes(DateTime _RecStartDate, DateTime _AppEndDate)
        {
            #region --- Initializes the 'Monthly' tab's combo boxes ---
            // BeginUpdate and EndUpdate wrap each fill so that each list redraws once.
            m_MonthlyDayWeekComboBox.BeginUpdate();

            // Index 0 is an all-days entry, and the seven weekdays follow from Sunday to Saturday.
            // The yearly list repeats this order, which GetDayOfWeekComboIndex relies on.
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strCapitalDay,
                AllDaysOfWeek.All
                ));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSunday,
                ScheduleDayOfWeek.Sunday));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strMonday,
                ScheduleDayOfWeek.Monday));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strTuesday,
                ScheduleDayOfWeek.Tuesday));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strWednesday,
                ScheduleDayOfWeek.Wednesday));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strThursday,
                ScheduleDayOfWeek.Thursday));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFriday,
                ScheduleDayOfWeek.Friday));
            m_MonthlyDayWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSaturday,
                ScheduleDayOfWeek.Saturday));

            // Starts on the first entry so a selected item exists before any pattern is loaded.
            m_MonthlyDayWeekComboBox.SelectedIndex = 0;
            // DisplayMember and ValueMember point the list at each ComboItem's Text and Value.
            m_MonthlyDayWeekComboBox.DisplayMember = "Text";
            m_MonthlyDayWeekComboBox.ValueMember = "Value";
            m_MonthlyDayWeekComboBox.EndUpdate();
            #endregion

            #region --- Initializes the 'Yearly' tab's combo boxes ---
            m_YearlyDayOfWeekComboBox.BeginUpdate();

            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strCapitalDay,
                AllDaysOfWeek.All
                ));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSunday,
                ScheduleDayOfWeek.Sunday));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strMonday,
                ScheduleDayOfWeek.Monday));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strTuesday,
                ScheduleDayOfWeek.Tuesday));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strWednesday,
                ScheduleDayOfWeek.Wednesday));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strThursday,
                ScheduleDayOfWeek.Thursday));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFriday,
                ScheduleDayOfWeek.Friday));
            m_YearlyDayOfWeekComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSaturday,
                ScheduleDayOfWeek.Saturday));

            m_YearlyDayOfWeekComboBox.SelectedIndex = 0;
            m_YearlyDayOfWeekComboBox.DisplayMember = "Text";
            m_YearlyDayOfWeekComboBox.ValueMember = "Value";
            m_YearlyDayOfWeekComboBox.EndUpdate();
            #endregion

            #region --- Initializes the 'Occurence in Month' combo boxes ---
            m_MonthlyOccurrenceComboBox.BeginUpdate();

            // Order runs First to Last; the radio handlers select an entry by the occurrence's
            // integer value minus one, and GetRP reads the value back from the selected item.
            m_MonthlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFirst,
                OccurrenceInMonth.First
                ));
            m_MonthlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSecond,
                OccurrenceInMonth.Second
                ));
            m_MonthlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strThird,
                OccurrenceInMonth.Third
                ));
            m_MonthlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFourth,
                OccurrenceInMonth.Fourth
                ));
            m_MonthlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strLast,
                OccurrenceInMonth.Last
                ));

            m_MonthlyOccurrenceComboBox.SelectedIndex = 0;
            m_MonthlyOccurrenceComboBox.DisplayMember = "Text";
            m_MonthlyOccurrenceComboBox.ValueMember = "Value";
            m_MonthlyOccurrenceComboBox.EndUpdate();
            #endregion

            #region --- Initializes the 'Yearly' 'Occurence in Month' combo boxes ---
            m_YearlyOccurrenceComboBox.BeginUpdate();

            m_YearlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFirst,
                OccurrenceInMonth.First
                ));
            m_YearlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSecond,
                OccurrenceInMonth.Second
                ));
            m_YearlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strThird,
                OccurrenceInMonth.Third
                ));
            m_YearlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFourth,
                OccurrenceInMonth.Fourth
                ));
            m_YearlyOccurrenceComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strLast,
                OccurrenceInMonth.Last
                ));

            m_YearlyOccurrenceComboBox.SelectedIndex = 0;
            m_YearlyOccurrenceComboBox.DisplayMember = "Text";
            m_YearlyOccurrenceComboBox.ValueMember = "Value";
            m_YearlyOccurrenceComboBox.EndUpdate();
            #endregion

            #region --- Initializes the 'Month of Year' combo boxes ---
            m_MonthOfYearComboBox.BeginUpdate();

            // Month items carry 1 to 12, so a month number minus one gives its index, and GetRP
            // casts the selected Value back to the month number.
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strJanuary,
                1
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFebruary,
                2
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strMarch,
                3
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strApril,
                4
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strMay,
                5
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strJune,
                6
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strJuly,
                7
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strAugust,
                8
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSeptember,
                9
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strOctober,
                10
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strNovember,
                11
                ));
            m_MonthOfYearComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strDecember,
                12
                ));

            m_MonthOfYearComboBox.SelectedIndex = 0;
            m_MonthOfYearComboBox.DisplayMember = "Text";
            m_MonthOfYearComboBox.ValueMember = "Value";
            m_MonthOfYearComboBox.EndUpdate();
            #endregion

            #region --- Initializes the 'Month' combo boxes ---
            // Second month list with the same items, used by the yearly nth-weekday mode.
            m_MonthOfYearNthComboBox.BeginUpdate();
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strJanuary,
                1
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strFebruary,
                2
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strMarch,
                3
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strApril,
                4
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strMay,
                5
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strJune,
                6
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strJuly,
                7
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strAugust,
                8
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strSeptember,
                9
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strOctober,
                10
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strNovember,
                11
                ));
            m_MonthOfYearNthComboBox.Items.Add(
                new ComboItem(
                Localization.Properties.Resources.g_strDecember,
                12
                ));

            m_MonthOfYearNthComboBox.SelectedIndex = 0;
            m_MonthOfYearNthComboBox.DisplayMember = "Text";
            m_MonthOfYearNthComboBox.ValueMember = "Value";
            m_MonthOfYearNthComboBox.EndUpdate();
            #endregion

            #region --- duration combo box ---
            // Holds 24 presets: 0, 5, 10, 15 and 30 minutes, 1 to 12 hours, 18 hours, 1 to 4 days
            // and 1 to 2 weeks. Each label is a number followed by a resource unit word, and the
            // label text is what gets parsed on selection, so it must stay readable by
            // TextToTimeSpan.
            m_DurationComboBox.BeginUpdate();
            // --- Initializes the 'Recurring Appointment period' combo box ---
            // zero minutes
            ComboItem dv = new ComboItem(string.Format("0 {0}", Localization.Properties.Resources.g_strMinutes),
                                        TimeSpan.Zero);
            m_DurationComboBox.Items.Add(dv);
            // 5 minutes
            dv =
                new ComboItem(string.Format("5 {0}", Localization.Properties.Resources.g_strMinutes),
                              TimeSpan.FromMinutes(5));
            m_DurationComboBox.Items.Add(dv);
            // 10 minutes
            dv =
                new ComboItem(string.Format("10 {0}", Localization.Properties.Resources.g_strMinutes),
                              TimeSpan.FromMinutes(10));
            m_DurationComboBox.Items.Add(dv);
            // 15 minutes
            dv =
                new ComboItem(string.Format("15 {0}", Localization.Properties.Resources.g_strMinutes),
                              TimeSpan.FromMinutes(15));
            m_DurationComboBox.Items.Add(dv);
            //  30 minutes
            dv =
                new ComboItem(string.Format("30 {0}", Localization.Properties.Resources.g_strMinutes),
                              TimeSpan.FromMinutes(30));
            m_DurationComboBox.Items.Add(dv);
            // 1 to 12 hours
            for (int i = 1; i < 13; i++)
            {
                // The singular unit word is used for 1 and the plural above it, as in 1 hour and 2
                // hours.
                dv =
                    new ComboItem(string.Format("{0} {1}", i,
                                                1 == i ? Localization.Properties.Resources.g_strHour : Localization.Properties.Resources.g_strHours),
                                  TimeSpan.FromHours(i));
                m_DurationComboBox.Items.Add(dv);
            }
            // 18 hours
            dv =
                new ComboItem(
                    string.Format("18 {0}",
                                  Localization.Properties.Resources.g_strHours),
                    TimeSpan.FromHours(18));
            m_DurationComboBox.Items.Add(dv);
            //  4 days
            for (int i = 1; i < 5; i++)
            {
                dv =
                    new ComboItem(string.Format("{0} {1}", i,
                                                1 == i ? Localization.Properties.Resources.g_strDay : Localization.Properties.Resources.g_strDays),
                                  TimeSpan.FromDays(i));
                m_DurationComboBox.Items.Add(dv);
            }
            //  2 weeks
            for (int i = 1; i < 3; i++)
            {
                dv =
                    new ComboItem(string.Format("{0} {1}", i,
                                                1 == i ? Localization.Properties.Resources.g_strWeek : Localization.Properties.Resources.g_strWeeks),
                                  TimeSpan.FromDays(i * 7));
                m_DurationComboBox.Items.Add(dv);
            }

            m_DurationComboBox.DisplayMember = "Text";
            m_DurationComboBox.ValueMember = "Value";
            m_DurationComboBox.EndUpdate();
            #endregion

            // The start time is kept within one day: for a start on day D at 09:30, MinDate is D
            // at 00:00 and MaxDate is D+1 at 00:00.
            _StartTimeCalCombo.MinDate = _RecStartDate - _RecStartDate.TimeOfDay;
            _StartTimeCalCombo.MaxDate = (_RecStartDate + TimeSpan.FromDays(1)) - _RecStartDate.TimeOfDay;
            _EndTimeCalCombo.MinDate = _StartTimeCalCombo.MinDate;
            // The end time may run up to TS_MaxDuration past that midnight, D+180 at 00:00,
            // matching the longest duration ValidateUserInput allows.
            _EndTimeCalCombo.MaxDate = _EndTimeCalCombo.MinDate + TS_MaxDuration;
        }

        /// <summary>
        /// Finds the combo box index corresponding with a day of the week
        /// </summary>
        private int GetDayOfWeekComboIndex(
            System.Windows.Forms.ComboBox _ComboBox,
            ScheduleDayOfWeek _Day)
        {
            if (_ComboBox == null && _ComboBox.Items == null)
            {
                return 0;
            }

            // Scans the monthly day-of-week list for the item whose value equals RP.DayOfWeek and
            // returns its position; both day-of-week lists share one order, so that position fits
            // either list.
            for (int i = 0, n = m_MonthlyDayWeekComboBox.Items.Count; i < n; i++)
            {
                if (RP.DayOfWeek == (ScheduleDayOfWeek)((ComboItem)m_MonthlyDayWeekComboBox.Items[i]).Value)
                {
                    return i;
                }
            }
            // With no match, the result falls back to index 0, the all-days entry.
            return 0;
        }

        /// <summary>
        /// Disables all the containers in case the appointment is in read-only state
        /// </summary>
        private void DisableControls()
        {
            // Turns off the pattern choice, the time controls and the duration box.
            _StartTimeCalCombo.Enabled =
            _EndTimeCalCombo.Enabled =
            m_DailyRadioBtn.Enabled =
            m_WeeklyRadioBtn.Enabled =
            m_MonthlylyRadioBtn.Enabled =
            m_YearlyRadioBtn.Enabled =
            m_DurationComboBox.Enabled = false;

            m_SundayChkBox.Enabled =
            m_MondayChkBox.Enabled =
            m_TuesdayChkBox.Enabled =
            m_WednesdayChkBox.Enabled =
            m_ThursdayChkBox.Enabled =
            m_FridayChkBox.Enabled =
            m_SaturdayChkBox.Enabled = false;

            // Turns off the range controls, the remove button and OK; Cancel stays enabled.
            _RecurrStartDateCalCombo.Enabled =
            m_NoEndDateRadioBtn.Enabled =
            m_EndDateRadioBtn.Enabled =
            _RecurrEndDateCalCombo.Enabled =
            m_RemoveRecurrBtn.Enabled =
            btnOK.Enabled = false;

            // Turns off the sub-option radios and lists of the daily, monthly and yearly groups.
            m_MonthOfYearRadioBtn.Enabled =
            m_YearNthRadioBtn.Enabled =
            m_YearlyOccurrenceComboBox.Enabled =
            m_YearlyDayOfWeekComboBox.Enabled =
            m_MonthOfYearComboBox.Enabled =
            m_MonthOfYearNthComboBox.Enabled =
            m_DayOfMonthRadioBtn.Enabled =
            m_MonthNthRadioBtn.Enabled =
            m_MonthlyDayWeekComboBox.Enabled =
            m_MonthlyOccurrenceComboBox.Enabled =
            m_DailyIntervalRadioBtn.Enabled =
            m_WeekDayRadioBtn.Enabled =
            m_WeekendDayRadioBtn.Enabled = false;

            // Makes the numeric boxes read-only rather than disabling them.
            m_YearlyDayOfMonthTextBox.ReadOnly =
            m_MonthNthIntervalTextBox.ReadOnly =
            m_MonthlyIntervalTextBox.ReadOnly =
            m_DayOfMonthTextBox.ReadOnly =
            m_DailyIntervalTextBox.ReadOnly =
            m_YearlyIntervalTextBox.ReadOnly =
            m_WeeklyIntervalTextBox.ReadOnly = true;
        }

        /// <summary>
        /// Loops all the week days' check boxes for the currently checked one.
        /// </summary>
        private ScheduleDayOfWeek GetSelectedWeekDays()
        {
            // Starts with no days and ORs in one flag per checked box: Monday and Friday checked
            // give Monday|Friday. With no box checked the result is 0, which ValidateUserInput
            // rejects for weekly patterns before GetRP runs.
            ScheduleDayOfWeek RetVal = (ScheduleDayOfWeek)0;
            if (m_MondayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Monday;
            }
            if (m_TuesdayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Tuesday;
            }
            if (m_WednesdayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Wednesday;
            }
            if (m_ThursdayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Thursday;
            }
            if (m_FridayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Friday;
            }
            if (m_SaturdayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Saturday;
            }
            if (m_SundayChkBox.Checked)
            {
                RetVal |= ScheduleDayOfWeek.Sunday;
            }
            return RetVal;
        }

        /// <summary>
        /// Checks the week days' check boxes according to the recurrence pattern.
        /// </summary>
        private void SetWeekDays()
        {
            // Without a pattern the boxes keep their state, so a new pattern's default Sunday
            // stays checked.
            if (null == RP)
            {
                return;
            }
            // Each box mirrors one flag of RP.DayOfWeek: with Monday|Wednesday only those two end
            // up checked, and the rest, Sunday included, are cleared.
            m_MondayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Monday));
            m_TuesdayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Tuesday));
            m_WednesdayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Wednesday));
            m_ThursdayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Thursday));
            m_FridayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Friday));
            m_SaturdayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Saturday));
            m_SundayChkBox.Checked = (0 != ((int)RP.DayOfWeek & (int)ScheduleDayOfWeek.Sunday));
        }

        /// <summary>
        /// Sets all the controls in the Form with data from the given recurrence.
        /// </summary>
        private void SetFormData(RecurrencePattern _RP)
        {
            if (null == _RP)
            {
                return;
            }
            #region --- Stets the 'Recurrence Pattern' group ---
            // Chooses the pattern radio. For daily, monthly and yearly, checking it raises that
            // radio's CheckedChanged, which shows the group and fills it from RP, the same object
            // the constructor passed in.
            switch (_RP.RecurrenceType)
            {
                case RecurrenceType.Daily:
                    m_DailyRadioBtn.Checked = true;
                    OnDailyRadioBtn_CheckedChanged(null, null);
                    break;
                case RecurrenceType.Weekly:
                    // Weekly is already checked by the designer, so no event fires; the interval
                    // is set here and the handler is called directly.
                    m_WeeklyRadioBtn.Checked = true;
                    m_WeeklyIntervalTextBox.Text = _RP.Interval.ToString();
                    OnWeeklyRadioBtn_CheckedChanged(null, null);
                    break;
                case RecurrenceType.Monthly:
                    // Day-of-month is the designer's default monthly sub-option, so only the top
                    // radio is set.
                    m_MonthlylyRadioBtn.Checked = true;
                    break;
                case RecurrenceType.MonthNth:
                    // The right-hand assignment runs first. The nth radio is checked, which
                    // unchecks day-of-month in the same group and enables the nth controls; then
                    // the monthly radio fires its handler, which loads the values.
                    m_MonthlylyRadioBtn.Checked = m_MonthNthRadioBtn.Checked = true;
                    break;
                case RecurrenceType.Yearly:
                    // The interval is set before the radio; the yearly handler sets the same value
                    // again when it fires.
                    m_YearlyIntervalTextBox.Text = _RP.Interval.ToString();
                    m_YearlyRadioBtn.Checked = true;
                    break;
                case RecurrenceType.YearNth:
                    m_YearlyIntervalTextBox.Text = _RP.Interval.ToString();
                    // As in the monthly case, the nth sub-option is checked before the top radio
                    // fires the yearly handler.
                    m_YearlyRadioBtn.Checked = m_YearNthRadioBtn.Checked = true;
                    break;
            }
            #endregion

            #region --- Stets the 'Range of Recurrence' group ---

            // End modes not listed leave the range radios as they are.
            switch (_RP.RecurrenceEndMode)
            {
                case RecurrenceEndMode.EndByDate:
                    m_EndDateRadioBtn.Checked = true;
                    // A stored end date replaces the range end that SetStartEndCombos placed.
                    _RecurrEndDateCalCombo.Value = _RP.PatternEndDate;
                    break;
                case RecurrenceEndMode.NoEndDate:
                    m_NoEndDateRadioBtn.Checked = true;
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Validates entered data in the controls, to prevent 
        /// any input exception at the saving moment.
        /// </summary>
        private bool ValidateUserInput()
        {
            // Error messages object holder
            string strMsg = string.Empty;
            // Duration is end minus start. It is rejected above TS_MaxDuration, above one day for
            // daily patterns and above seven days for weekly ones; a daily pattern from 09:00 to
            // 10:00 the next day is 25 hours and fails. Each later check runs only while strMsg is
            // empty, so the first failure found is the one reported.
            TimeSpan ApptDuration = _EndTimeCalCombo.Value - _StartTimeCalCombo.Value;
            // Validate end time control
            if (ApptDuration > TS_MaxDuration ||
                (m_DailyRadioBtn.Checked && ApptDuration > TimeSpan.FromDays(1)) ||
                (m_WeeklyRadioBtn.Checked && ApptDuration > TimeSpan.FromDays(7)))
            {
                strMsg = Localization.Properties.Resources.g_strIllegalDuration;
            }
            // Validate recurrence control
            if (string.IsNullOrEmpty(strMsg) && m_EndDateRadioBtn.Checked)
            {
                // Both range dates are cut to midnight, so a range that starts and ends on the
                // same day passes.
                DateTime RecurStartDateTime =
                    _RecurrStartDateCalCombo.Value.Add(-_RecurrStartDateCalCombo.Value.TimeOfDay);
                DateTime RecurEndDateTime =
                    _RecurrEndDateCalCombo.Value.Add(-_RecurrEndDateCalCombo.Value.TimeOfDay);

                if (RecurStartDateTime > RecurEndDateTime)
                {
                    strMsg = string.Format(Localization.Properties.Resources.g_strValueMustBeBigger,
                                           grbRecurrenceRange.Text,
                                           m_EndDateRadioBtn.Text,
                                           label3.Text);
                    _RecurrEndDateCalCombo.Focus();
                }
            }
            // Validate time control
            if (string.IsNullOrEmpty(strMsg))
            {
                // The start time must not be after the end time; focus goes to the end time
                // control.
                if (_StartTimeCalCombo.Value > _EndTimeCalCombo.Value)
                {
                    strMsg = string.Format(Localization.Properties.Resources.g_strValueMustBeBigger,
                                           grbAppointmentTime.Text,
                                           label2.Text,
                                           label1.Text);
                    _EndTimeCalCombo.Focus();
                }
            }
            // Validate weekly controls
            if (string.IsNullOrEmpty(strMsg))
            {
                // A weekly pattern needs at least one weekday; focus goes to the Sunday box.
                if (m_WeeklyRadioBtn.Checked &&
                    (!m_SundayChkBox.Checked &&
                    !m_ThursdayChkBox.Checked &&
                    !m_MondayChkBox.Checked &&
                    !m_FridayChkBox.Checked &&
                    !m_TuesdayChkBox.Checked &&
                    !m_SaturdayChkBox.Checked &&
                    !m_WednesdayChkBox.Checked))
                {
                    strMsg = string.Format(
                        Localization.Properties.Resources.g_strAtLeastOneMustBeSelected,
                        Localization.Properties.Resources.g_strWeekday);

                    m_SundayChkBox.Focus();
                }
                // Validate monthly controls
                else if (m_MonthlylyRadioBtn.Checked)
                {
                    if (m_DayOfMonthRadioBtn.Checked)
                    {
                        // Empty text is tested first, so int.Parse sees only non-empty text, and
                        // values 1 through 31 pass. A parse exception reaches btnOK_Click's catch.
                        if (
                            string.IsNullOrEmpty(m_DayOfMonthTextBox.Text)
                            || 31 < int.Parse(m_DayOfMonthTextBox.Text)
                            || 0 == int.Parse(m_DayOfMonthTextBox.Text)
                            )
                        {
                            strMsg = Localization.Properties.Resources.g_strInvalidRecurrencePattern;
                            m_DayOfMonthTextBox.Focus();
                        }
                    }
                    // The nth-weekday interval must be 1 to 12; empty text is tested first, so
                    // int.Parse sees only non-empty text.
                    if (m_MonthNthRadioBtn.Checked
                        && (string.IsNullOrEmpty(m_MonthNthIntervalTextBox.Text)
                            || 12 < int.Parse(m_MonthNthIntervalTextBox.Text)
                            || 0 == int.Parse(m_MonthNthIntervalTextBox.Text)
                        ))
                    {
                        strMsg = Localization.Properties.Resources.g_strInvalidRecurrencePattern;
                        m_MonthNthIntervalTextBox.Focus();
                    }
                }
                else if (m_YearlyRadioBtn.Checked && m_MonthOfYearRadioBtn.Checked)
                {
                    // The yearly day of month must be 1 to 31, tested the same way as the monthly
                    // one.
                    if (
                        string.IsNullOrEmpty(m_YearlyDayOfMonthTextBox.Text)
                        || 31 < int.Parse(m_YearlyDayOfMonthTextBox.Text)
                        || 0 == int.Parse(m_YearlyDayOfMonthTextBox.Text)
                        )
                    {
                        strMsg = Localization.Properties.Resources.g_strInvalidRecurrencePattern;
                        m_YearlyRadioBtn.Focus();
                    }
                }
            }
            // If we've got an error notify the user
            if (!string.IsNullOrEmpty(strMsg))
            {
                // Every colon is removed from the message before it is shown.
                MessageBox.Show(strMsg.Replace(":", string.Empty),
                                ContentManager.Configuration.AppConfig.Title,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // btnOK_Click stores this false in bDataValid, which makes OnForm_Closing cancel
                // the close.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a recurrence pattern with the values entered by the user
        /// in this Recurrence dialog.
        /// </summary>
        private RecurrencePattern GetRP()
        {
            // Builds a new pattern instead of changing RP, so RP changes only when the whole build
            // succeeds.
            RecurrencePattern RetVal = new RecurrencePattern();
            try
            {
                // BeginEdit is matched by EndEdit in the finally block, which runs on success and
                // on failure.
                RetVal.BeginEdit();
                // StartTime is the time of day, and EndTime is StartTime plus the full duration,
                // so it can pass 24 hours: 22:00 to 01:00 the next day is a 3-hour duration and
                // gives an EndTime of 1 day 1 hour.
                RetVal.StartTime = _StartTimeCalCombo.Value.TimeOfDay;
                RetVal.EndTime = _StartTimeCalCombo.Value.TimeOfDay.Add(_EndTimeCalCombo.Value - _StartTimeCalCombo.Value);

                // In weekday or weekend mode, Interval stays at the new pattern's value; only the
                // interval mode parses the box.
                if (m_DailyRadioBtn.Checked)
                {
                    RetVal.RecurrenceType = RecurrenceType.Daily;
                    if (m_WeekDayRadioBtn.Checked)
                    {
                        RetVal.DailyRecurrenceMode = Janus.Windows.Schedule.DailyRecurrenceMode.Weekday;
                    }
                    else if (m_WeekendDayRadioBtn.Checked)
                    {
                        RetVal.DailyRecurrenceMode = Janus.Windows.Schedule.DailyRecurrenceMode.Weekend;
                    }
                    else
                    {
                        RetVal.DailyRecurrenceMode = Janus.Windows.Schedule.DailyRecurrenceMode.Interval;
                        RetVal.Interval = int.Parse(m_DailyIntervalTextBox.Text);
                    }
                    // Caps a daily occurrence at one day, the same limit ValidateUserInput
                    // applies.
                    if (RetVal.EndTime - RetVal.StartTime >
                        TimeSpan.FromDays(1))
                    {
                        RetVal.EndTime = RetVal.StartTime + TimeSpan.FromDays(1);
                    }
                }
                else if (m_WeeklyRadioBtn.Checked)
                {
                    RetVal.RecurrenceType = RecurrenceType.Weekly;
                    // Weekly takes its interval from the box and its days from the checked boxes;
                    // its length is capped at seven days.
                    RetVal.Interval = int.Parse(m_WeeklyIntervalTextBox.Text);
                    RetVal.DayOfWeek = GetSelectedWeekDays();

                    if (RetVal.EndTime - RetVal.StartTime >
                        TimeSpan.FromDays(7))
                    {
                        RetVal.EndTime = RetVal.StartTime + TimeSpan.FromDays(7);
                    }
                }
                else if (m_MonthlylyRadioBtn.Checked)
                {
                    if (m_MonthNthRadioBtn.Checked)
                    {
                        RetVal.RecurrenceType = RecurrenceType.MonthNth;
                        // Nth-weekday monthly takes the occurrence and weekday from the selected
                        // ComboItem values and the interval from its own box.
                        RetVal.OccurrenceInMonth = (OccurrenceInMonth)((ComboItem)m_MonthlyOccurrenceComboBox.SelectedItem).Value;
                        RetVal.DayOfWeek = (ScheduleDayOfWeek)((ComboItem)m_MonthlyDayWeekComboBox.SelectedItem).Value;
                        RetVal.Interval = int.Parse(m_MonthNthIntervalTextBox.Text);
                    }
                    else
                    {
                        RetVal.RecurrenceType = RecurrenceType.Monthly;
                        // Day-of-month monthly parses both the day and the interval; an int.Parse
                        // failure goes to the catch below.
                        RetVal.DayOfMonth = int.Parse(m_DayOfMonthTextBox.Text);
                        RetVal.Interval = int.Parse(m_MonthlyIntervalTextBox.Text);
                    }

                    // Monthly and yearly occurrence lengths are capped at TS_MaxDuration.
                    if (RetVal.EndTime - RetVal.StartTime > TS_MaxDuration)
                    {
                        RetVal.EndTime = RetVal.StartTime + TS_MaxDuration;
                    }
                }
                else if (m_YearlyRadioBtn.Checked)
                {
                    // The yearly interval box serves both yearly modes.
                    RetVal.Interval = int.Parse(m_YearlyIntervalTextBox.Text);

                    if (m_YearNthRadioBtn.Checked)
                    {
                        RetVal.RecurrenceType = RecurrenceType.YearNth;
                        // Nth-weekday yearly takes the month, occurrence and weekday from its
                        // three lists.
                        RetVal.MonthOfYear = (int)((ComboItem)m_MonthOfYearNthComboBox.SelectedItem).Value;
                        RetVal.OccurrenceInMonth = (OccurrenceInMonth)((ComboItem)m_YearlyOccurrenceComboBox.SelectedItem).Value;
                        RetVal.DayOfWeek = (ScheduleDayOfWeek)((ComboItem)m_YearlyDayOfWeekComboBox.SelectedItem).Value;
                    }
                    else
                    {
                        RetVal.RecurrenceType = RecurrenceType.Yearly;
                        // Day-of-month yearly takes the month from its list and the day from the
                        // text box.
                        RetVal.MonthOfYear = (int)((ComboItem)m_MonthOfYearComboBox.SelectedItem).Value;
                        RetVal.DayOfMonth = int.Parse(m_YearlyDayOfMonthTextBox.Text);
                    }

                    if (RetVal.EndTime - RetVal.StartTime > TS_MaxDuration)
                    {
                        RetVal.EndTime = RetVal.StartTime + TS_MaxDuration;
                    }
                }
                // Raises the end date to at least midnight of the range start before the start is
                // assigned.
                if (RetVal.PatternEndDate < _RecurrStartDateCalCombo.Value.Date)
                {
                    RetVal.PatternEndDate = _RecurrStartDateCalCombo.Value.Date;
                }
                // The range start, with any time of day it carries, is assigned before
                // GetFirstOccurrenceDate is asked for the first date matching the rules set above.
                RetVal.PatternStartDate = _RecurrStartDateCalCombo.Value;
                DateTime FirstOccDate = RetVal.GetFirstOccurrenceDate();
                // If the first occurrence lies after the end date, the end date moves to it.
                if (FirstOccDate > RetVal.PatternEndDate)
                {
                    RetVal.PatternEndDate = FirstOccDate;
                }

                // The pattern then starts at its first occurrence rather than at the range start
                // the user picked.
                RetVal.PatternStartDate = FirstOccDate;
                // EndDateTime is the end of the first occurrence, the start date plus EndTime:
                // with an EndTime of 10:30 it is 10:30 on that day, or a later day when EndTime
                // passes 24 hours.
                DateTime EndDateTime = RetVal.PatternStartDate.Add(RetVal.EndTime);

                RetVal.RecurrenceEndMode = m_EndDateRadioBtn.Checked ? RecurrenceEndMode.EndByDate : RecurrenceEndMode.NoEndDate;
                // A chosen end date is kept only when it is at or after the end of the first
                // occurrence; otherwise, and for patterns with no end date, PatternEndDate becomes
                // the end of the first occurrence.
                if (m_EndDateRadioBtn.Checked && _RecurrEndDateCalCombo.Value >= EndDateTime)
                {
                    RetVal.PatternEndDate = _RecurrEndDateCalCombo.Value;
                }
                else
                {
                    RetVal.PatternEndDate = EndDateTime;
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and reported here, then passed on to btnOK_Click, which
                // cancels the dialog so that no half-built pattern is taken.
                Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + exc.Message + "\r\nStackTrace:\r\n" + exc.StackTrace, new object[0]);
                MessageBox.Show("Failed to save recurrence");
                throw;
            }
            finally
            {
                RetVal.EndEdit();
            }
            return RetVal;
        }
        /// <summary>
        /// Returns the Timespan represented by the text
        /// </summary>
        private static bool TextToTimeSpan(string data, out TimeSpan outTS)
        {
            // Every path that returns false leaves the result at zero. Empty text also gives zero
            // but counts as valid, so an empty duration box puts the end at the start.
            outTS = TimeSpan.Zero;
            // strip out all the spaces in the text
            if (string.IsNullOrEmpty(data))
            {
                return true;
            }
            // All whitespace is removed first: "2 hours" becomes "2hours", and "1 5 min" becomes
            // "15min".
            Regex wsexp = new Regex(@"\s+");
            data = wsexp.Replace(data, "");
            // if the first character is not a digit get out
            Regex exp = new Regex(@"^\d|^\s+\d", RegexOptions.IgnoreCase);
            // The text must start with a digit, so "hours" and ".5 hours" both return false.
            if (!exp.IsMatch(data))
            {
                return false;
            }
            // split the string into a string and number part
            Regex sExp = new Regex(@"^\s*\d+\s*[.]?\s*\d*", RegexOptions.IgnoreCase);
            // The pattern matches the leading number with an optional "." and fraction. Splitting
            // on it gives the empty text before and the unit after, so "2.5hours" gives "" and
            // "hours".
            string[] splitStrVal = sExp.Split(data);
            if (null == splitStrVal)
            {
                return false;
            }
            // if the string part is empty take this number of hours
            // if the number can't be parsed return invalid & exit
            double numVal;
            // A bare number counts as hours: "3" gives 3 hours, and anything over 4320 hours (180
            // days) is held at that limit. If the number does not parse, the text is rejected.
            if (splitStrVal.Length < 2 || string.IsNullOrEmpty(splitStrVal[1]))
            {
                if (double.TryParse(data, out numVal))
                {
                    outTS = TimeSpan.FromHours(numVal > TS_MaxDuration.TotalHours ? TS_MaxDuration.TotalHours : numVal);
                }
                else
                {
                    return false;
                }
            }
            // Get the number & string parts of the string
            double.TryParse(data.Remove(data.Length - splitStrVal[1].Length, splitStrVal[1].Length), out numVal);
            splitStrVal[1] = splitStrVal[1].Trim();
            // minutes
            string unitRegExp =
                string.Format(@"{0}|{1}|{2}|{3}|{4}", @"min", @"minute", @"minutes", Localization.Properties.Resources.g_strMinute,
                              Localization.Properties.Resources.g_strMinutes);
            // Unit words are searched anywhere in the whole stripped text, minutes first, then
            // days, then weeks, so the first kind found wins. Minutes are truncated to whole
            // minutes and held at 259200 (180 days): "2.5 min" gives 2 minutes.
            if (new Regex(unitRegExp, RegexOptions.IgnoreCase).IsMatch(data))
            {
                outTS =
                    TimeSpan.FromMinutes(numVal > TS_MaxDuration.TotalMinutes ? (int)TS_MaxDuration.TotalMinutes : (int)numVal);
                return true;
            }
            // days
            unitRegExp =
                string.Format(@"{0}|{1}|{2}|{3}", @"day", @"days", Localization.Properties.Resources.g_strDay, Localization.Properties.Resources.g_strDays);
            // Days keep their fraction: "1.5 days" gives 36 hours, and more than 180 days is held
            // at 180.
            if (new Regex(unitRegExp, RegexOptions.IgnoreCase).IsMatch(data))
            {
                outTS =
                    TimeSpan.FromDays(numVal > TS_MaxDuration.TotalDays
                                        ? TS_MaxDuration.TotalDays
                                        : numVal);
                return true;
            }
            // weeks
            unitRegExp =
                string.Format(@"{0}|{1}|{2}|{3}", @"week", @"weeks", Localization.Properties.Resources.g_strWeek,
                              Localization.Properties.Resources.g_strWeeks);
            // Weeks are multiplied by seven, so "2 weeks" gives 14 days. Anything above 180/7,
            // about 25.7 weeks, is held at 180 days, so 25 weeks gives 175 days and 26 weeks gives
            // 180.
            if (new Regex(unitRegExp, RegexOptions.IgnoreCase).IsMatch(data))
            {
                outTS =
                    TimeSpan.FromDays(numVal > TS_MaxDuration.TotalDays / 7 ? Math.Ceiling(TS_MaxDuration.TotalDays) : numVal * 7);
                return true;
            }
            // default hours
            outTS =
                TimeSpan.FromHours(numVal > TS_MaxDuration.TotalHours
                                   ? TS_MaxDuration.TotalHours
                                   : numVal);
            return true;
        }
        /// <summary>
        /// Turns a TimeSpan into the duration box wording: a number, a space and a resource unit
        /// word. Weeks are tried first, then days, then hours, with minutes as the fallback, and
        /// TextToTimeSpan reads each of these forms back.
        /// </summary>
        private static string TimeSpanToUserFriendly(TimeSpan _TS)
        {
            // Zero and the TimeSpan extremes show as 0 with the resource word for minutes.
            string RetVal = "0 " + Localization.Properties.Resources.g_strMinutes;
            if (TimeSpan.MaxValue == _TS || TimeSpan.MinValue == _TS || TimeSpan.Zero == _TS)
            {
                return RetVal;
            }
            double dVal;
            // multiple week value
            if ((0 == (_TS.TotalDays % 7)) || 0 == ((_TS.Add(TimeSpan.FromDays(3.5))).TotalDays % 7))
            {
                // Whole or half weeks show as weeks. 14 days gives 2 weeks; 10.5 days fails the
                // first test, but 10.5 plus 3.5 is 14, so the result is 1 + 0.5 = 1.5 weeks.
                // Values of 1 or less take the singular word, so 7 days shows as 1 week and 3.5
                // days as 0.5 week.
                dVal = (0 == _TS.TotalDays % 7) ?
                               _TS.TotalDays / 7 :
                               Math.Floor(_TS.TotalDays / 7) + 0.5;
                RetVal = dVal.ToString() + " " + (dVal > 1 ? Localization.Properties.Resources.g_strWeeks : Localization.Properties.Resources.g_strWeek);
            }
            else
                if (_TS.TotalDays >= 1 && (0 == (_TS.TotalHours % 24) || 18 == (_TS.TotalHours % 24) || 6 == (_TS.TotalHours % 24) || 12 == (_TS.TotalHours % 24)))
                // mulitple day value
                {
                    // From one day up, whole and quarter days (hour remainders of 0, 6, 12 or 18)
                    // show as days: 48 hours gives 2 days and 30 hours gives 1.25 days.
                    RetVal = _TS.TotalDays.ToString() + " " + (_TS.TotalDays > 1 ? Localization.Properties.Resources.g_strDays : Localization.Properties.Resources.g_strDay);
                }
                else
                    // multiple hour value
                    if (_TS.TotalHours >= 1 && (0 == (_TS.TotalMinutes % 60) || 45 == (_TS.TotalMinutes % 60) || 30 == (_TS.TotalMinutes % 60) || 15 == (_TS.TotalMinutes % 60)))
                    {
                        // From one hour up, whole and quarter hours show as hours: 90 minutes
                        // gives 1.5 hours, and 12 hours stays 12 hours because it is under a day.
                        RetVal = _TS.TotalHours.ToString() + " " + (_TS.TotalHours > 1 ? Localization.Properties.Resources.g_strHours : Localization.Properties.Resources.g_strHour);
                    }
                    else
                    // minutes
                    {
                        // Anything else shows as minutes rounded up: 70 minutes stays 70 because
                        // 10 is not a quarter hour, and 44.2 minutes becomes 45.
                        RetVal = Math.Ceiling(_TS.TotalMinutes).ToString() + " " + Localization.Properties.Resources.g_strMinutes;
                    }

            return RetVal;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrenceForm));
            this.m_YearlyOccurrenceComboBox = new System.Windows.Forms.ComboBox();
            this.m_YearlyDayOfMonthTextBox = new WinForm.NumericTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.m_YearlyDayOfWeekComboBox = new System.Windows.Forms.ComboBox();
            this.m_YearNthRadioBtn = new System.Windows.Forms.RadioButton();
            this.grbRecurrenceRange = new System.Windows.Forms.GroupBox();
            this._RecurrEndDateCalCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.m_NoEndDateRadioBtn = new System.Windows.Forms.RadioButton();
            this._RecurrStartDateCalCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label3 = new System.Windows.Forms.Label();
            this.m_EndDateRadioBtn = new System.Windows.Forms.RadioButton();
            this.grbMonthlyPattern = new System.Windows.Forms.GroupBox();
            this.m_DayOfMonthTextBox = new WinForm.NumericTextBox();
            this.m_MonthNthIntervalTextBox = new WinForm.NumericTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_MonthlyDayWeekComboBox = new System.Windows.Forms.ComboBox();
            this.m_MonthlyOccurrenceComboBox = new System.Windows.Forms.ComboBox();
            this.m_MonthlyIntervalTextBox = new WinForm.NumericTextBox();
            this.m_MonthNthRadioBtn = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_DayOfMonthRadioBtn = new System.Windows.Forms.RadioButton();
            this.m_MonthOfYearComboBox = new System.Windows.Forms.ComboBox();
            this.m_MonthOfYearNthComboBox = new System.Windows.Forms.ComboBox();
            this.grbYearlyPattern = new System.Windows.Forms.GroupBox();
            this.m_YearlyIntervalTextBox = new WinForm.NumericTextBox();
            this.m_RecurrEveryLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.m_MonthOfYearRadioBtn = new System.Windows.Forms.RadioButton();
            this.grbDailyPattern = new System.Windows.Forms.GroupBox();
            this.m_DailyIntervalTextBox = new WinForm.NumericTextBox();
            this.m_DailyIntervalRadioBtn = new System.Windows.Forms.RadioButton();
            this.m_WeekDayRadioBtn = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.m_WeekendDayRadioBtn = new System.Windows.Forms.RadioButton();
            this.grbWeeklyPattern = new System.Windows.Forms.GroupBox();
            this.m_MondayChkBox = new System.Windows.Forms.CheckBox();
            this.m_WeeklyIntervalTextBox = new WinForm.NumericTextBox();
            this.m_TuesdayChkBox = new System.Windows.Forms.CheckBox();
            this.m_WednesdayChkBox = new System.Windows.Forms.CheckBox();
            this.m_SundayChkBox = new System.Windows.Forms.CheckBox();
            this.m_ThursdayChkBox = new System.Windows.Forms.CheckBox();
            this.m_SaturdayChkBox = new System.Windows.Forms.CheckBox();
            this.m_FridayChkBox = new System.Windows.Forms.CheckBox();
            this.m_ReccEveryLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.grbPattern = new System.Windows.Forms.GroupBox();
            this.m_WeeklyRadioBtn = new System.Windows.Forms.RadioButton();
            this.m_DailyRadioBtn = new System.Windows.Forms.RadioButton();
            this.m_MonthlylyRadioBtn = new System.Windows.Forms.RadioButton();
            this.m_YearlyRadioBtn = new System.Windows.Forms.RadioButton();
            this.grbAppointmentTime = new System.Windows.Forms.GroupBox();
            this.m_DurationComboBox = new System.Windows.Forms.ComboBox();
            this.m_DurationLabel = new System.Windows.Forms.Label();
            this._StartTimeCalCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._EndTimeCalCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.m_RemoveRecurrBtn = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbRecurrenceRange.SuspendLayout();
            this.grbMonthlyPattern.SuspendLayout();
            this.grbYearlyPattern.SuspendLayout();
            this.grbDailyPattern.SuspendLayout();
            this.grbWeeklyPattern.SuspendLayout();
            this.grbPattern.SuspendLayout();
            this.grbAppointmentTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_YearlyOccurrenceComboBox
            // 
            this.m_YearlyOccurrenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_YearlyOccurrenceComboBox, "m_YearlyOccurrenceComboBox");
            this.m_YearlyOccurrenceComboBox.Name = "m_YearlyOccurrenceComboBox";
            // 
            // m_YearlyDayOfMonthTextBox
            // 
            this.m_YearlyDayOfMonthTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_YearlyDayOfMonthTextBox, "m_YearlyDayOfMonthTextBox");
            this.m_YearlyDayOfMonthTextBox.Name = "m_YearlyDayOfMonthTextBox";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Name = "label14";
            // 
            // m_YearlyDayOfWeekComboBox
            // 
            this.m_YearlyDayOfWeekComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_YearlyDayOfWeekComboBox, "m_YearlyDayOfWeekComboBox");
            this.m_YearlyDayOfWeekComboBox.Name = "m_YearlyDayOfWeekComboBox";
            // 
            // m_YearNthRadioBtn
            // 
            resources.ApplyResources(this.m_YearNthRadioBtn, "m_YearNthRadioBtn");
            this.m_YearNthRadioBtn.Name = "m_YearNthRadioBtn";
            this.m_YearNthRadioBtn.CheckedChanged += new System.EventHandler(this.OnYearNthRadioBtn_CheckedChanged);
            // 
            // grbRecurrenceRange
            // 
            this.grbRecurrenceRange.Controls.Add(this._RecurrEndDateCalCombo);
            this.grbRecurrenceRange.Controls.Add(this.m_NoEndDateRadioBtn);
            this.grbRecurrenceRange.Controls.Add(this._RecurrStartDateCalCombo);
            this.grbRecurrenceRange.Controls.Add(this.label3);
            this.grbRecurrenceRange.Controls.Add(this.m_EndDateRadioBtn);
            this.grbRecurrenceRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbRecurrenceRange, "grbRecurrenceRange");
            this.grbRecurrenceRange.Name = "grbRecurrenceRange";
            this.grbRecurrenceRange.TabStop = false;
            // 
            // m_NoEndDateRadioBtn
            // 
            this.m_NoEndDateRadioBtn.Checked = true;
            resources.ApplyResources(this.m_NoEndDateRadioBtn, "m_NoEndDateRadioBtn");
            this.m_NoEndDateRadioBtn.Name = "m_NoEndDateRadioBtn";
            this.m_NoEndDateRadioBtn.TabStop = true;
            this.m_NoEndDateRadioBtn.CheckedChanged += new System.EventHandler(this.OnReccRangeCheckBox_CheckedChanged);
            // 
            // _RecurrStartDateCalCombo
            // 
            resources.ApplyResources(this._RecurrStartDateCalCombo, "_RecurrStartDateCalCombo");
            this._RecurrStartDateCalCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this._RecurrStartDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._RecurrStartDateCalCombo.Name = "_RecurrStartDateCalCombo";
            this._RecurrStartDateCalCombo.ValueChanged += new System.EventHandler(this.OnReccStartDateCalCombo_ValueChanged);
            this._RecurrStartDateCalCombo.Leave += new System.EventHandler(this.OnReccDateCalCombo_Leave);
            // 
            // _RecurrEndDateCalCombo
            // 
            resources.ApplyResources(this._RecurrEndDateCalCombo, "_RecurrEndDateCalCombo");
            this._RecurrEndDateCalCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this._RecurrEndDateCalCombo.Name = "_RecurrEndDateCalCombo";
            this._RecurrEndDateCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._RecurrEndDateCalCombo.Leave += new System.EventHandler(this.OnReccDateCalCombo_Leave);
            // 
            // _StartTimeCalCombo
            // 
            resources.ApplyResources(this._StartTimeCalCombo, "_StartTimeCalCombo");
            this._StartTimeCalCombo.DropDownCalendar.Enabled = ((bool)(resources.GetObject("_StartTimeCalCombo.DropDownCalendar.Enabled")));
            this._StartTimeCalCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this._StartTimeCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._StartTimeCalCombo.Name = "_StartTimeCalCombo";
            this._StartTimeCalCombo.ShowDropDown = false;
            this._StartTimeCalCombo.ShowUpDown = true;
            this._StartTimeCalCombo.ValueChanged += new System.EventHandler(this.OnStartTimeCalCombo_ValueChanged);
            // 
            // _EndTimeCalCombo
            // 
            resources.ApplyResources(this._EndTimeCalCombo, "_EndTimeCalCombo");
            this._EndTimeCalCombo.DropDownCalendar.Enabled = ((bool)(resources.GetObject("_EndTimeCalCombo.DropDownCalendar.Enabled")));
            this._EndTimeCalCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
            this._EndTimeCalCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
            this._EndTimeCalCombo.Name = "_EndTimeCalCombo";
            this._EndTimeCalCombo.ShowDropDown = false;
            this._EndTimeCalCombo.ShowUpDown = true;
            this._EndTimeCalCombo.ValueChanged += new System.EventHandler(this.OnEndTimeCalCombo_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Name = "label3";
            // 
            // m_EndDateRadioBtn
            // 
            resources.ApplyResources(this.m_EndDateRadioBtn, "m_EndDateRadioBtn");
            this.m_EndDateRadioBtn.Name = "m_EndDateRadioBtn";
            this.m_EndDateRadioBtn.CheckedChanged += new System.EventHandler(this.OnReccRangeCheckBox_CheckedChanged);
            // 
            // grbMonthlyPattern
            // 
            this.grbMonthlyPattern.Controls.Add(this.m_DayOfMonthTextBox);
            this.grbMonthlyPattern.Controls.Add(this.m_MonthNthIntervalTextBox);
            this.grbMonthlyPattern.Controls.Add(this.label6);
            this.grbMonthlyPattern.Controls.Add(this.m_MonthlyDayWeekComboBox);
            this.grbMonthlyPattern.Controls.Add(this.m_MonthlyOccurrenceComboBox);
            this.grbMonthlyPattern.Controls.Add(this.m_MonthlyIntervalTextBox);
            this.grbMonthlyPattern.Controls.Add(this.m_MonthNthRadioBtn);
            this.grbMonthlyPattern.Controls.Add(this.label7);
            this.grbMonthlyPattern.Controls.Add(this.label8);
            this.grbMonthlyPattern.Controls.Add(this.label5);
            this.grbMonthlyPattern.Controls.Add(this.m_DayOfMonthRadioBtn);
            this.grbMonthlyPattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbMonthlyPattern, "grbMonthlyPattern");
            this.grbMonthlyPattern.Name = "grbMonthlyPattern";
            this.grbMonthlyPattern.TabStop = false;
            // 
            // m_DayOfMonthTextBox
            // 
            this.m_DayOfMonthTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_DayOfMonthTextBox, "m_DayOfMonthTextBox");
            this.m_DayOfMonthTextBox.Name = "m_DayOfMonthTextBox";
            // 
            // m_MonthNthIntervalTextBox
            // 
            this.m_MonthNthIntervalTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_MonthNthIntervalTextBox, "m_MonthNthIntervalTextBox");
            this.m_MonthNthIntervalTextBox.Name = "m_MonthNthIntervalTextBox";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Name = "label6";
            // 
            // m_MonthlyDayWeekComboBox
            // 
            this.m_MonthlyDayWeekComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_MonthlyDayWeekComboBox, "m_MonthlyDayWeekComboBox");
            this.m_MonthlyDayWeekComboBox.Name = "m_MonthlyDayWeekComboBox";
            // 
            // m_MonthlyOccurrenceComboBox
            // 
            this.m_MonthlyOccurrenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_MonthlyOccurrenceComboBox, "m_MonthlyOccurrenceComboBox");
            this.m_MonthlyOccurrenceComboBox.Name = "m_MonthlyOccurrenceComboBox";
            // 
            // m_MonthlyIntervalTextBox
            // 
            this.m_MonthlyIntervalTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_MonthlyIntervalTextBox, "m_MonthlyIntervalTextBox");
            this.m_MonthlyIntervalTextBox.Name = "m_MonthlyIntervalTextBox";
            // 
            // m_MonthNthRadioBtn
            // 
            resources.ApplyResources(this.m_MonthNthRadioBtn, "m_MonthNthRadioBtn");
            this.m_MonthNthRadioBtn.Name = "m_MonthNthRadioBtn";
            this.m_MonthNthRadioBtn.CheckedChanged += new System.EventHandler(this.OnMonthNthRadioBtn_CheckedChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Name = "label8";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Name = "label5";
            // 
            // m_DayOfMonthRadioBtn
            // 
            this.m_DayOfMonthRadioBtn.Checked = true;
            resources.ApplyResources(this.m_DayOfMonthRadioBtn, "m_DayOfMonthRadioBtn");
            this.m_DayOfMonthRadioBtn.Name = "m_DayOfMonthRadioBtn";
            this.m_DayOfMonthRadioBtn.TabStop = true;
            this.m_DayOfMonthRadioBtn.CheckedChanged += new System.EventHandler(this.OnDayOfMonthRadioBtn_CheckedChanged);
            // 
            // m_MonthOfYearComboBox
            // 
            this.m_MonthOfYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_MonthOfYearComboBox, "m_MonthOfYearComboBox");
            this.m_MonthOfYearComboBox.Name = "m_MonthOfYearComboBox";
            // 
            // m_MonthOfYearNthComboBox
            // 
            this.m_MonthOfYearNthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_MonthOfYearNthComboBox, "m_MonthOfYearNthComboBox");
            this.m_MonthOfYearNthComboBox.Name = "m_MonthOfYearNthComboBox";
            // 
            // grbYearlyPattern
            // 
            this.grbYearlyPattern.Controls.Add(this.m_MonthOfYearNthComboBox);
            this.grbYearlyPattern.Controls.Add(this.m_YearlyIntervalTextBox);
            this.grbYearlyPattern.Controls.Add(this.m_RecurrEveryLabel);
            this.grbYearlyPattern.Controls.Add(this.label12);
            this.grbYearlyPattern.Controls.Add(this.m_YearlyDayOfWeekComboBox);
            this.grbYearlyPattern.Controls.Add(this.m_YearlyOccurrenceComboBox);
            this.grbYearlyPattern.Controls.Add(this.m_YearlyDayOfMonthTextBox);
            this.grbYearlyPattern.Controls.Add(this.m_MonthOfYearRadioBtn);
            this.grbYearlyPattern.Controls.Add(this.m_YearNthRadioBtn);
            this.grbYearlyPattern.Controls.Add(this.m_MonthOfYearComboBox);
            this.grbYearlyPattern.Controls.Add(this.label14);
            this.grbYearlyPattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbYearlyPattern, "grbYearlyPattern");
            this.grbYearlyPattern.Name = "grbYearlyPattern";
            this.grbYearlyPattern.TabStop = false;
            // 
            // m_YearlyIntervalTextBox
            // 
            this.m_YearlyIntervalTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_YearlyIntervalTextBox, "m_YearlyIntervalTextBox");
            this.m_YearlyIntervalTextBox.Name = "m_YearlyIntervalTextBox";
            // 
            // m_RecurrEveryLabel
            // 
            resources.ApplyResources(this.m_RecurrEveryLabel, "m_RecurrEveryLabel");
            this.m_RecurrEveryLabel.Name = "m_RecurrEveryLabel";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // m_MonthOfYearRadioBtn
            // 
            this.m_MonthOfYearRadioBtn.Checked = true;
            resources.ApplyResources(this.m_MonthOfYearRadioBtn, "m_MonthOfYearRadioBtn");
            this.m_MonthOfYearRadioBtn.Name = "m_MonthOfYearRadioBtn";
            this.m_MonthOfYearRadioBtn.TabStop = true;
            this.m_MonthOfYearRadioBtn.CheckedChanged += new System.EventHandler(this.OnMonthOfYearRadioBtn_CheckedChanged);
            // 
            // grbDailyPattern
            // 
            this.grbDailyPattern.Controls.Add(this.m_DailyIntervalTextBox);
            this.grbDailyPattern.Controls.Add(this.m_DailyIntervalRadioBtn);
            this.grbDailyPattern.Controls.Add(this.m_WeekDayRadioBtn);
            this.grbDailyPattern.Controls.Add(this.label11);
            this.grbDailyPattern.Controls.Add(this.m_WeekendDayRadioBtn);
            this.grbDailyPattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbDailyPattern, "grbDailyPattern");
            this.grbDailyPattern.Name = "grbDailyPattern";
            this.grbDailyPattern.TabStop = false;
            // 
            // m_DailyIntervalTextBox
            // 
            this.m_DailyIntervalTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_DailyIntervalTextBox, "m_DailyIntervalTextBox");
            this.m_DailyIntervalTextBox.Name = "m_DailyIntervalTextBox";
            // 
            // m_DailyIntervalRadioBtn
            // 
            this.m_DailyIntervalRadioBtn.Checked = true;
            resources.ApplyResources(this.m_DailyIntervalRadioBtn, "m_DailyIntervalRadioBtn");
            this.m_DailyIntervalRadioBtn.Name = "m_DailyIntervalRadioBtn";
            this.m_DailyIntervalRadioBtn.TabStop = true;
            // 
            // m_WeekDayRadioBtn
            // 
            resources.ApplyResources(this.m_WeekDayRadioBtn, "m_WeekDayRadioBtn");
            this.m_WeekDayRadioBtn.Name = "m_WeekDayRadioBtn";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // m_WeekendDayRadioBtn
            // 
            resources.ApplyResources(this.m_WeekendDayRadioBtn, "m_WeekendDayRadioBtn");
            this.m_WeekendDayRadioBtn.Name = "m_WeekendDayRadioBtn";
            // 
            // grbWeeklyPattern
            // 
            this.grbWeeklyPattern.Controls.Add(this.m_MondayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_WeeklyIntervalTextBox);
            this.grbWeeklyPattern.Controls.Add(this.m_TuesdayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_WednesdayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_SundayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_ThursdayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_SaturdayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_FridayChkBox);
            this.grbWeeklyPattern.Controls.Add(this.m_ReccEveryLabel);
            this.grbWeeklyPattern.Controls.Add(this.label9);
            this.grbWeeklyPattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbWeeklyPattern, "grbWeeklyPattern");
            this.grbWeeklyPattern.Name = "grbWeeklyPattern";
            this.grbWeeklyPattern.TabStop = false;
            // 
            // m_MondayChkBox
            // 
            resources.ApplyResources(this.m_MondayChkBox, "m_MondayChkBox");
            this.m_MondayChkBox.Name = "m_MondayChkBox";
            // 
            // m_WeeklyIntervalTextBox
            // 
            this.m_WeeklyIntervalTextBox.AllowSpace = false;
            resources.ApplyResources(this.m_WeeklyIntervalTextBox, "m_WeeklyIntervalTextBox");
            this.m_WeeklyIntervalTextBox.Name = "m_WeeklyIntervalTextBox";
            // 
            // m_TuesdayChkBox
            // 
            resources.ApplyResources(this.m_TuesdayChkBox, "m_TuesdayChkBox");
            this.m_TuesdayChkBox.Name = "m_TuesdayChkBox";
            // 
            // m_WednesdayChkBox
            // 
            resources.ApplyResources(this.m_WednesdayChkBox, "m_WednesdayChkBox");
            this.m_WednesdayChkBox.Name = "m_WednesdayChkBox";
            // 
            // m_SundayChkBox
            // 
            resources.ApplyResources(this.m_SundayChkBox, "m_SundayChkBox");
            this.m_SundayChkBox.Name = "m_SundayChkBox";
            // 
            // m_ThursdayChkBox
            // 
            resources.ApplyResources(this.m_ThursdayChkBox, "m_ThursdayChkBox");
            this.m_ThursdayChkBox.Name = "m_ThursdayChkBox";
            // 
            // m_SaturdayChkBox
            // 
            resources.ApplyResources(this.m_SaturdayChkBox, "m_SaturdayChkBox");
            this.m_SaturdayChkBox.Name = "m_SaturdayChkBox";
            // 
            // m_FridayChkBox
            // 
            resources.ApplyResources(this.m_FridayChkBox, "m_FridayChkBox");
            this.m_FridayChkBox.Name = "m_FridayChkBox";
            // 
            // m_ReccEveryLabel
            // 
            resources.ApplyResources(this.m_ReccEveryLabel, "m_ReccEveryLabel");
            this.m_ReccEveryLabel.Name = "m_ReccEveryLabel";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // grbPattern
            // 
            this.grbPattern.Controls.Add(this.grbWeeklyPattern);
            this.grbPattern.Controls.Add(this.grbYearlyPattern);
            this.grbPattern.Controls.Add(this.grbMonthlyPattern);
            this.grbPattern.Controls.Add(this.m_WeeklyRadioBtn);
            this.grbPattern.Controls.Add(this.grbDailyPattern);
            this.grbPattern.Controls.Add(this.m_DailyRadioBtn);
            this.grbPattern.Controls.Add(this.m_MonthlylyRadioBtn);
            this.grbPattern.Controls.Add(this.m_YearlyRadioBtn);
            this.grbPattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbPattern, "grbPattern");
            this.grbPattern.Name = "grbPattern";
            this.grbPattern.TabStop = false;
            // 
            // m_WeeklyRadioBtn
            // 
            this.m_WeeklyRadioBtn.Checked = true;
            resources.ApplyResources(this.m_WeeklyRadioBtn, "m_WeeklyRadioBtn");
            this.m_WeeklyRadioBtn.Name = "m_WeeklyRadioBtn";
            this.m_WeeklyRadioBtn.TabStop = true;
            this.m_WeeklyRadioBtn.CheckedChanged += new System.EventHandler(this.OnWeeklyRadioBtn_CheckedChanged);
            // 
            // m_DailyRadioBtn
            // 
            resources.ApplyResources(this.m_DailyRadioBtn, "m_DailyRadioBtn");
            this.m_DailyRadioBtn.Name = "m_DailyRadioBtn";
            this.m_DailyRadioBtn.CheckedChanged += new System.EventHandler(this.OnDailyRadioBtn_CheckedChanged);
            // 
            // m_MonthlylyRadioBtn
            // 
            resources.ApplyResources(this.m_MonthlylyRadioBtn, "m_MonthlylyRadioBtn");
            this.m_MonthlylyRadioBtn.Name = "m_MonthlylyRadioBtn";
            this.m_MonthlylyRadioBtn.CheckedChanged += new System.EventHandler(this.OnMonthlylyRadioBtn_CheckedChanged);
            // 
            // m_YearlyRadioBtn
            // 
            resources.ApplyResources(this.m_YearlyRadioBtn, "m_YearlyRadioBtn");
            this.m_YearlyRadioBtn.Name = "m_YearlyRadioBtn";
            this.m_YearlyRadioBtn.CheckedChanged += new System.EventHandler(this.OnYearlyRadioBtn_CheckedChanged);
            // 
            // grbAppointmentTime
            // 
            this.grbAppointmentTime.Controls.Add(this.m_DurationComboBox);
            this.grbAppointmentTime.Controls.Add(this.m_DurationLabel);
            this.grbAppointmentTime.Controls.Add(this._StartTimeCalCombo);
            this.grbAppointmentTime.Controls.Add(this.label1);
            this.grbAppointmentTime.Controls.Add(this.label2);
            this.grbAppointmentTime.Controls.Add(this._EndTimeCalCombo);
            this.grbAppointmentTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grbAppointmentTime, "grbAppointmentTime");
            this.grbAppointmentTime.Name = "grbAppointmentTime";
            this.grbAppointmentTime.TabStop = false;
            // 
            // m_DurationComboBox
            // 
            resources.ApplyResources(this.m_DurationComboBox, "m_DurationComboBox");
            this.m_DurationComboBox.Name = "m_DurationComboBox";
            this.m_DurationComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDurationComboBox_SelectedIndexChanged);
            this.m_DurationComboBox.Leave += new System.EventHandler(this.OnDurationComboBox_Leave);
            // 
            // m_DurationLabel
            // 
            resources.ApplyResources(this.m_DurationLabel, "m_DurationLabel");
            this.m_DurationLabel.Name = "m_DurationLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_RemoveRecurrBtn
            // 
            this.m_RemoveRecurrBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_RemoveRecurrBtn, "m_RemoveRecurrBtn");
            this.m_RemoveRecurrBtn.Name = "m_RemoveRecurrBtn";
            this.m_RemoveRecurrBtn.Click += new System.EventHandler(this.OnRemoveRecurrBtn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // RecurrenceForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbRecurrenceRange);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbPattern);
            this.Controls.Add(this.grbAppointmentTime);
            this.Controls.Add(this.m_RemoveRecurrBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecurrenceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnForm_Closing);
            this.grbRecurrenceRange.ResumeLayout(false);
            this.grbRecurrenceRange.PerformLayout();
            this.grbMonthlyPattern.ResumeLayout(false);
            this.grbMonthlyPattern.PerformLayout();
            this.grbYearlyPattern.ResumeLayout(false);
            this.grbYearlyPattern.PerformLayout();
            this.grbDailyPattern.ResumeLayout(false);
            this.grbDailyPattern.PerformLayout();
            this.grbWeeklyPattern.ResumeLayout(false);
            this.grbWeeklyPattern.PerformLayout();
            this.grbPattern.ResumeLayout(false);
            this.grbAppointmentTime.ResumeLayout(false);
            this.grbAppointmentTime.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region --- Miscellaneous ---
        /// <summary>
        /// Maximum duration of a recurring appointment.
        /// </summary>
        private static readonly TimeSpan TS_MaxDuration = TimeSpan.FromDays(180);
        #endregion
    }
}
