/*
 * Edits one schedule appointment in a modal dialog. The ScheduleApp setter loads the appointment
 * and its EventDataInfo tag into the controls. The toolbar then saves the controls back, discards
 * them, or opens a RecurrenceForm on the working pattern RP, and the closing handler offers to
 * save when anything was edited. AppointmentChanged is the shared dirty flag: each edit handler
 * sets it, and saving, discarding and the constructor clear it. bComboDataInit silences the date
 * and time ValueChanged handlers while code rather than the user moves the combos. The form
 * switches between a single-event layout with start and end combos and a recurring layout that
 * hides them, and the date logic reads from RP whenever the combos are hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Schedule;

using Janus.Windows.CalendarCombo;

using Localization.Properties;

using Logger;
using Parser.Calendar;
using Utilities.Extensions;



namespace Pages.Calendar
{
	public class AppointmentForm : Form
	{
		#region Members ****************************************************************************

		/// <summary>
		/// Set from the constructor's readOnly argument. DisableControls reads it, so it must be
		/// assigned before that call, and it is also passed on to RecurrenceForm.
		/// </summary>
		private bool ReadOnly						= false;
		/// <summary>
		/// When true, SaveAppointment leaves the appointment's RecurrencePattern alone and the
		/// recurrence button is disabled.
		/// </summary>
		private bool SingleEvOutOfSeries			= false;
		/// <summary>
		/// Guard for the four date and time ValueChanged handlers: while true they return at once,
		/// so values set by code do not trigger the start/end correction or mark the form changed.
		/// Starts true and is cleared near the end of the ScheduleApp setter.
		/// </summary>
		private bool bComboDataInit					= true;

		/// <summary>
		/// Dirty flag raised by the edit handlers; the Closing handler prompts to save only while
		/// it is true.
		/// </summary>
		private bool AppointmentChanged				= false;

		private	ScheduleAppointment m_Appointment	= null;


		/// <summary>
		/// Working recurrence pattern, null for a non-recurring appointment. Recurrence edits
		/// replace it, and SaveAppointment assigns it to the appointment unless SingleEvOutOfSeries
		/// is set.
		/// </summary>
		private RecurrencePattern RP;

		/// <summary>
		/// Setting a different appointment loads it into the controls; setting the same instance
		/// does nothing, and null is stored without touching the controls.
		/// </summary>
		private ScheduleAppointment ScheduleApp
		{
			get
			{
				return m_Appointment;
			}
			set
			{
				if (value != m_Appointment)
				{
					m_Appointment = value;
					if (m_Appointment == null) return;
					
					// Runs after m_Appointment is assigned because the reminder selection reads
					// the new appointment's Reminder.
					FillReminderCombo();
					

					EventDataInfo infoData = m_Appointment.Tag as EventDataInfo;
					// An appointment without an EventDataInfo tag is shown with a fresh instance's
					// defaults; the tag itself is not assigned here.
					if (infoData == null) infoData = new Parser.Calendar.EventDataInfo();

					// The combo assignments below fire ValueChanged; the raised flag makes those
					// handlers return before they reorder start and end or mark the form changed.
					bComboDataInit = true;

					// A start equal to DateTime.MinValue or MaxValue counts as unset and is
					// replaced by the current time, which is also written back to the appointment.
					m_Appointment.StartTime = (m_Appointment.StartTime < DateTime.MaxValue) && (m_Appointment.StartTime > DateTime.MinValue) ? m_Appointment.StartTime : DateTime.Now;
					_EventStartTimeCombo.Value = _EventStartDateCombo.Value = m_Appointment.StartTime;
					// Each combo of a pair gets the same full DateTime; FetchStartEndTime later
					// takes only the date from the date combo and only the time of day from the
					// time combo. Example: a 09:00 start with a 90-minute duration shows an end of
					// 10:30.
					_EventEndTimeCombo.Value = _EventEndDateCombo.Value = m_Appointment.StartTime.Add(m_Appointment.Duration);

					bComboDataInit = false;

					m_TextTextBox.Text = m_Appointment.Description;
					m_LocationTextBox.Text = infoData.Location;
					m_SubjectTextBox.Text = m_Appointment.Text;

					// Checking a radio button raises CheckedChanged, which shows the task or
					// calendar fields.
					if (EventType.Task == infoData.Type) m_TaskRadioBtn.Checked = true;
					else m_CalendarRadioBtn.Checked = true;

					m_PriorityComboBox.SelectedIndex = PriorityComboSelIndex(infoData.Priority);
					m_EventSubTypeComboBox.SelectedIndex = EventSubTypeComboSelIndex(infoData.SubType);
					m_EventStatusCombo.SelectedIndex = EventStatusComboSelIndex(infoData.Status);

					// The recurring layout is used only for the master of a series; occurrences
					// and plain appointments get the start and end combos.
					ChangeEventView(ScheduleApp.RecurrenceState == Janus.Windows.Schedule.RecurrenceState.Master);
				}
			}
		}

		#endregion //*********************************************************************************



		#region Constructor and Windows Form Designer generated code ***

		/// <summary>
		/// The combos are filled before ScheduleApp is set because the setter selects indices in
		/// them. newApp disables the delete button, readOnly disables editing, and
		/// singleEvOutOfSeries locks the type fields and the recurrence button.
		/// </summary>
		public AppointmentForm(ScheduleAppointment app, bool readOnly, bool singleEvOutOfSeries, bool newApp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitComboBoxes();

			// RP is filled from ExReccPattern.Clone of the appointment's pattern, or null; the
			// recurrence dialog edits RP, and the appointment receives it only in SaveAppointment.
			RP = app.RecurrencePattern == null ? null : Utilities.Extensions.ExReccPattern.Clone(app.RecurrencePattern);
			ScheduleApp = app;

			// Loading the appointment sets text boxes and radio buttons whose change handlers
			// raise the flag; it is reset so an unedited form closes without a prompt.
			AppointmentChanged = false;

			if (readOnly)
			{
				// Assigned before DisableControls, which checks ReadOnly when deciding about the
				// recurrence button.
				ReadOnly = readOnly;
				DisableControls();
			}
			else if (newApp && m_AppointmentToolbar.Buttons != null && m_AppointmentToolbar.Buttons.Count > 1)
				m_AppointmentToolbar.Buttons[1].Enabled = false;		// no deletion
			
			SingleEvOutOfSeries = singleEvOutOfSeries;
			// Both cases lock the type, location, priority, status and sub-type fields; only the
			// single-occurrence case also disables the recurrence button.
			if (singleEvOutOfSeries || readOnly) DisableProperties(singleEvOutOfSeries);
		}
		#endregion

		#region EventHandlers **********************************************

		/// <summary>
		/// Buttons are told apart by Name: toolBarButton2 discards, toolBarButton3 edits
		/// recurrence, and any other button saves.
		/// </summary>
		private void OnAppointmentToolbar_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Name == "toolBarButton2")	// Delete (cancel changes)
			{
				if (AppointmentChanged)
				{
					DialogResult ResConf = MessageBox.Show(Localization.Properties.Resources.g_strThisAppointmentHasChangedSureToDelete,
															ContentManager.Configuration.AppConfig.Title, 
															MessageBoxButtons.YesNo, 
															MessageBoxIcon.Question);

					if (DialogResult.No == ResConf) return;
				}

				// Clearing the flag before Close keeps the Closing handler from offering to save
				// what the user chose to discard.
				AppointmentChanged = false;
				DialogResult = DialogResult.Abort;
				Close();
			}
			else if (e.Button.Name == "toolBarButton3") // Recurrence
			{
				// Invalid start and end values keep the dialog closed; ValidateUserInput has
				// already shown the message.
				if (!ValidateUserInput()) return;

				RecurrenceForm recForm = null;

				try
				{
					// An appointment without a Tag is given an EventDataInfo before any pattern
					// is edited.
					if(m_Appointment.Tag == null)
						m_Appointment.Tag = new EventDataInfo();

					DateTime DT_ReccStart, DT_ReccEnd, DT_AppEnd;
					// The dates come from the combos in the single-event layout or from RP in the
					// recurring one; the boolean result is not used here.
					GetStartEndDate(out DT_ReccStart, out DT_ReccEnd, out DT_AppEnd);

					recForm = new RecurrenceForm(this.RP, ReadOnly, SingleEvOutOfSeries, DT_ReccStart, DT_ReccEnd, DT_AppEnd);

					DialogResult dialogRes = recForm.ShowDialog();
					// OK and Abort both take the dialog's pattern. OK switches to the recurring
					// layout, and Abort switches to the single-event layout with a recurrence text
					// of none. Any other result leaves RP and the layout unchanged.
					if (DialogResult.OK == dialogRes || DialogResult.Abort == dialogRes)
					{
						RP = recForm.RP;
						ChangeEventView(DialogResult.OK == dialogRes);
						
						AppointmentChanged = true;
					}
				}
				catch (Exception ex)
				{
					// A failure is written to the event log and the flag is cleared, so the form
					// then closes without a save prompt unless it is edited again.
					EventLogger.WriteEntry("CM/ RM","Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
					AppointmentChanged = false;
				}
				finally
				{
					// The dialog is disposed whether it returned normally or threw.
					if (recForm != null) { recForm.Dispose(); recForm = null; }
				}
			}
			else // Save
			{
				if (!ValidateUserInput()) return;
				// SaveAppointment clears the dirty flag, so the Closing handler raised by Close
				// does not prompt again.
				SaveAppointment();

				DialogResult = DialogResult.Yes;
				Close();
			}
		}

		/// <summary>
		/// Runs on every close. With unsaved edits, Cancel keeps the form open, Yes validates and
		/// saves (and keeps the form open if validation fails), and No closes with DialogResult.No
		/// and writes nothing.
		/// </summary>
		private void AppointmentForm_Closing(object sender, FormClosingEventArgs e)		// Save/Save As/Cancel
		{
			if (AppointmentChanged && m_Appointment != null)
			{
				DialogResult DiaRes = MessageBox.Show(Localization.Properties.Resources.g_strDoYouWantToSaveChanges, 
														ContentManager.Configuration.AppConfig.Title, 
														MessageBoxButtons.YesNoCancel, 
														MessageBoxIcon.Question);

				switch (DiaRes)
				{
					case DialogResult.Cancel:
						e.Cancel = true;
						return;
					case DialogResult.Yes:
					{
						if (!ValidateUserInput())
						{
							e.Cancel = true;
							return;
						}

						DialogResult = DialogResult.Yes; 
						// Saving clears AppointmentChanged, so if Close raises this handler again
						// it finds no unsaved edits.
						SaveAppointment();
						Close();

						return;
					}
					default: DialogResult = DialogResult.No; break;
				}
			}
		}

		/// <summary>
		/// Raising the guard before touching the end combo makes that combo's own handler return at
		/// once. Example: with a start of 10:00 and an end of 09:30 on the same day, the end time
		/// moves to 10:00.
		/// </summary>
		private void OnEventStartTimeValue_Changed(object sender, EventArgs e)
		{
			if (bComboDataInit) return;
			bComboDataInit = true;

			DateTime DT_Start, DT_End;
			FetchStartEndTime(out DT_Start, out DT_End);
			if (DT_End < DT_Start) _EventEndTimeCombo.Value = DT_Start;

			DisplayInfoText();

			AppointmentChanged = true;
			bComboDataInit = false;
		}

		/// <summary>
		/// Compares date parts only; an end date earlier than the start date is moved to the start
		/// date.
		/// </summary>
		private void OnEventStartDateValue_Changed(object sender, EventArgs e)
		{
			if (bComboDataInit) return;

			DateTime DT_Start, DT_End;
			FetchStartEndDate(out DT_Start, out DT_End);
			if (DT_End < DT_Start) _EventEndDateCombo.Value = DT_Start;

			DisplayInfoText();

			AppointmentChanged = true;
			bComboDataInit = false;
		}

		/// <summary>
		/// Mirror of the start-time handler: an end before the start pulls the start time back to
		/// the end. Example: with a start of 10:00, changing the end to 09:00 on the same day gives
		/// a start of 09:00.
		/// </summary>
		private void OnEventEndTimeValue_Changed(object sender, EventArgs e)
		{
			if (bComboDataInit) return;
			bComboDataInit = true;

			DateTime DT_Start, DT_End;
			FetchStartEndTime(out DT_Start, out DT_End);

			if (DT_End < DT_Start) _EventStartTimeCombo.Value = DT_End;
			
			DisplayInfoText();

			AppointmentChanged = true;
			bComboDataInit = false;
		}

		/// <summary>
		/// Mirror of the start-date handler: an end date before the start date moves the start date
		/// back to it.
		/// </summary>
		private void OnEventEndDateValue_Changed(object sender, EventArgs e)
		{
			if (bComboDataInit) return;

			DateTime DT_Start, DT_End;
			FetchStartEndDate(out DT_Start, out DT_End);

			if (DT_End < DT_Start) _EventStartDateCombo.Value = DT_End;

			DisplayInfoText();

			AppointmentChanged = true;
			bComboDataInit = false;
		}

		/// <summary>
		/// Wired to SelectionChangeCommitted, which WinForms raises for user picks only, so the
		/// selections the setter makes do not mark the form changed.
		/// </summary>
		private void OnComboBoxValue_ChangedCommitted(object sender, EventArgs e)
		{
			AppointmentChanged = true;
		}

		/// <summary>
		/// Shared by the subject, text and location boxes and by the type group box, whose caption
		/// changes when the calendar and task radio buttons switch.
		/// </summary>
		private void OnTextBoxText_Changed(object sender, EventArgs e)
		{
			AppointmentChanged = true;
		}

		/// <summary>
		/// Sub-type is shown in both modes, location only for calendar events, and priority and
		/// status only for tasks. Changing the group box caption raises OnTextBoxText_Changed and
		/// so marks the form changed.
		/// </summary>
		private void OnEventPropChkBoxChecked_Changed(object sender, EventArgs e)
		{
			RadioButton rBut = sender as RadioButton;
			if (rBut == null) return;

			if (m_CalendarRadioBtn.Checked)
			{
				// Visible CAL FIELDS rights
				m_LocationLabel.Visible = m_LocationTextBox.Visible = 
				m_EventSubTypeLabel.Visible = m_EventSubTypeComboBox.Visible = true;

				// Visible TASK FIELDS rights 
				m_PriorityLabel.Visible = m_EventStatusCombo.Visible = 
				m_EventStatusLabel.Visible = m_PriorityComboBox.Visible = false;

				// m_EventTypeGroupBox text
				m_EventTypeGroupBox.Text = Localization.Properties.Resources.g_strCalendar;
			}
			else if (m_TaskRadioBtn.Checked)
			{
				// Visible CAL FIELDS rights
				m_LocationLabel.Visible = m_LocationTextBox.Visible = false;

				// Visible TASK FIELDS rights 
				m_PriorityLabel.Visible = m_PriorityComboBox.Visible = 
				m_EventStatusCombo.Visible = m_EventStatusLabel.Visible = 
				m_EventSubTypeLabel.Visible = m_EventSubTypeComboBox.Visible = true;

				// m_EventTypeGroupBox text
				m_EventTypeGroupBox.Text = Localization.Properties.Resources.g_strTask;
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns both image lists.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentForm));
			this.components = new System.ComponentModel.Container();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.m_EventStatusLabel = new System.Windows.Forms.Label();
			this.m_EventStatusCombo = new System.Windows.Forms.ComboBox();
			this.m_EventSubTypeComboBox = new System.Windows.Forms.ComboBox();
			this.m_TaskRadioBtn = new System.Windows.Forms.RadioButton();
			this.m_LocationTextBox = new System.Windows.Forms.TextBox();
			this.m_LocationLabel = new System.Windows.Forms.Label();
			this.m_PriorityComboBox = new System.Windows.Forms.ComboBox();
			this.m_PriorityLabel = new System.Windows.Forms.Label();
			this.m_EventPropGroupBox = new System.Windows.Forms.GroupBox();
			this.m_CalendarRadioBtn = new System.Windows.Forms.RadioButton();
			this.m_EventTypeGroupBox = new System.Windows.Forms.GroupBox();
			this.m_EventSubTypeLabel = new System.Windows.Forms.Label();
			this.m_RecurrInfoTextBox = new System.Windows.Forms.TextBox();
			this.m_ReminderLabel = new System.Windows.Forms.Label();
			this.m_RecurrLabel = new System.Windows.Forms.Label();
			this.m_TextTextBox = new System.Windows.Forms.TextBox();
			this.m_ReminderComboBox = new System.Windows.Forms.ComboBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this._EventEndDateCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.m_EventlDetailsPanel = new System.Windows.Forms.Panel();
			this.m_EventDetailsGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ReminderPanel = new System.Windows.Forms.Panel();
			this.m_EventTimePanel = new System.Windows.Forms.Panel();
			this._EventStartDateCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
			this._EventStartTimeCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.m_StartTimeLabel = new System.Windows.Forms.Label();
			this.m_EndTimeLabel = new System.Windows.Forms.Label();
			this._EventEndTimeCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
			this.m_SubjectLabel = new System.Windows.Forms.Label();
			this.m_SubjectTextBox = new System.Windows.Forms.TextBox();
			this.m_TextGroupBox = new System.Windows.Forms.GroupBox();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.m_AppointmentToolbar = new System.Windows.Forms.ToolBar();
			this.imgAppointments = new System.Windows.Forms.ImageList(this.components);
			this.m_EventPropPanel = new System.Windows.Forms.Panel();
			this.m_EventPropGroupBox.SuspendLayout();
			this.m_EventTypeGroupBox.SuspendLayout();
			this.m_EventlDetailsPanel.SuspendLayout();
			this.m_EventDetailsGroupBox.SuspendLayout();
			this.m_ReminderPanel.SuspendLayout();
			this.m_EventTimePanel.SuspendLayout();
			this.m_TextGroupBox.SuspendLayout();
			this.m_EventPropPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_EventStatusLabel
			//
			resources.ApplyResources(this.m_EventStatusLabel, "m_EventStatusLabel");
			this.m_EventStatusLabel.BackColor = System.Drawing.SystemColors.Menu;
			this.m_EventStatusLabel.Name = "m_EventStatusLabel";
			//
			// m_EventStatusCombo
			//
			this.m_EventStatusCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_EventStatusCombo.FormattingEnabled = true;
			resources.ApplyResources(this.m_EventStatusCombo, "m_EventStatusCombo");
			this.m_EventStatusCombo.Name = "m_EventStatusCombo";
			this.m_EventStatusCombo.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxValue_ChangedCommitted);
			//
			// m_EventSubTypeComboBox
			//
			this.m_EventSubTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_EventSubTypeComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.m_EventSubTypeComboBox, "m_EventSubTypeComboBox");
			this.m_EventSubTypeComboBox.Name = "m_EventSubTypeComboBox";
			this.m_EventSubTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxValue_ChangedCommitted);
			//
			// m_TaskRadioBtn
			//
			resources.ApplyResources(this.m_TaskRadioBtn, "m_TaskRadioBtn");
			this.m_TaskRadioBtn.Name = "m_TaskRadioBtn";
			this.m_TaskRadioBtn.TabStop = true;
			this.m_TaskRadioBtn.UseVisualStyleBackColor = true;
			this.m_TaskRadioBtn.CheckedChanged += new System.EventHandler(this.OnEventPropChkBoxChecked_Changed);
			//
			// m_LocationTextBox
			//
			resources.ApplyResources(this.m_LocationTextBox, "m_LocationTextBox");
			this.m_LocationTextBox.Name = "m_LocationTextBox";
			this.m_LocationTextBox.TextChanged += new System.EventHandler(this.OnTextBoxText_Changed);
			//
			// m_LocationLabel
			//
			resources.ApplyResources(this.m_LocationLabel, "m_LocationLabel");
			this.m_LocationLabel.BackColor = System.Drawing.SystemColors.Menu;
			this.m_LocationLabel.Name = "m_LocationLabel";
			//
			// m_PriorityComboBox
			//
			this.m_PriorityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_PriorityComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.m_PriorityComboBox, "m_PriorityComboBox");
			this.m_PriorityComboBox.Name = "m_PriorityComboBox";
			this.m_PriorityComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxValue_ChangedCommitted);
			//
			// m_PriorityLabel
			//
			resources.ApplyResources(this.m_PriorityLabel, "m_PriorityLabel");
			this.m_PriorityLabel.BackColor = System.Drawing.SystemColors.Menu;
			this.m_PriorityLabel.Name = "m_PriorityLabel";
			//
			// m_EventPropGroupBox
			//
			resources.ApplyResources(this.m_EventPropGroupBox, "m_EventPropGroupBox");
			this.m_EventPropGroupBox.Controls.Add(this.m_TaskRadioBtn);
			this.m_EventPropGroupBox.Controls.Add(this.m_CalendarRadioBtn);
			this.m_EventPropGroupBox.Controls.Add(this.m_EventTypeGroupBox);
			this.m_EventPropGroupBox.Name = "m_EventPropGroupBox";
			this.m_EventPropGroupBox.TabStop = false;
			//
			// m_CalendarRadioBtn
			//
			resources.ApplyResources(this.m_CalendarRadioBtn, "m_CalendarRadioBtn");
			this.m_CalendarRadioBtn.Name = "m_CalendarRadioBtn";
			this.m_CalendarRadioBtn.TabStop = true;
			this.m_CalendarRadioBtn.UseVisualStyleBackColor = true;
			this.m_CalendarRadioBtn.CheckedChanged += new System.EventHandler(this.OnEventPropChkBoxChecked_Changed);
			//
			// m_EventTypeGroupBox
			//
			resources.ApplyResources(this.m_EventTypeGroupBox, "m_EventTypeGroupBox");
			this.m_EventTypeGroupBox.Controls.Add(this.m_EventSubTypeLabel);
			this.m_EventTypeGroupBox.Controls.Add(this.m_EventStatusLabel);
			this.m_EventTypeGroupBox.Controls.Add(this.m_EventStatusCombo);
			this.m_EventTypeGroupBox.Controls.Add(this.m_EventSubTypeComboBox);
			this.m_EventTypeGroupBox.Controls.Add(this.m_LocationTextBox);
			this.m_EventTypeGroupBox.Controls.Add(this.m_LocationLabel);
			this.m_EventTypeGroupBox.Controls.Add(this.m_PriorityComboBox);
			this.m_EventTypeGroupBox.Controls.Add(this.m_PriorityLabel);
			this.m_EventTypeGroupBox.Name = "m_EventTypeGroupBox";
			this.m_EventTypeGroupBox.TabStop = false;
			this.m_EventTypeGroupBox.TextChanged += new System.EventHandler(this.OnTextBoxText_Changed);
			//
			// m_EventSubTypeLabel
			//
			resources.ApplyResources(this.m_EventSubTypeLabel, "m_EventSubTypeLabel");
			this.m_EventSubTypeLabel.BackColor = System.Drawing.SystemColors.Menu;
			this.m_EventSubTypeLabel.Name = "m_EventSubTypeLabel";
			//
			// m_RecurrInfoTextBox
			//
			resources.ApplyResources(this.m_RecurrInfoTextBox, "m_RecurrInfoTextBox");
			this.m_RecurrInfoTextBox.BackColor = System.Drawing.Color.White;
			this.m_RecurrInfoTextBox.Name = "m_RecurrInfoTextBox";
			this.m_RecurrInfoTextBox.ReadOnly = true;
			//
			// m_ReminderLabel
			//
			resources.ApplyResources(this.m_ReminderLabel, "m_ReminderLabel");
			this.m_ReminderLabel.Name = "m_ReminderLabel";
			//
			// m_RecurrLabel
			//
			resources.ApplyResources(this.m_RecurrLabel, "m_RecurrLabel");
			this.m_RecurrLabel.Name = "m_RecurrLabel";
			//
			// m_TextTextBox
			//
			resources.ApplyResources(this.m_TextTextBox, "m_TextTextBox");
			this.m_TextTextBox.Name = "m_TextTextBox";
			this.m_TextTextBox.TextChanged += new System.EventHandler(this.OnTextBoxText_Changed);
			//
			// m_ReminderComboBox
			//
			this.m_ReminderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.m_ReminderComboBox, "m_ReminderComboBox");
			this.m_ReminderComboBox.Name = "m_ReminderComboBox";
			this.m_ReminderComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxValue_ChangedCommitted);
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			//
			// toolBarButton2
			//
			resources.ApplyResources(this.toolBarButton2, "toolBarButton2");
			this.toolBarButton2.Name = "toolBarButton2";
			//
			// m_EventlDetailsPanel
			//
			this.m_EventlDetailsPanel.BackColor = System.Drawing.Color.White;
			this.m_EventlDetailsPanel.Controls.Add(this.m_EventDetailsGroupBox);
			resources.ApplyResources(this.m_EventlDetailsPanel, "m_EventlDetailsPanel");
			this.m_EventlDetailsPanel.Name = "m_EventlDetailsPanel";
			//
			// m_EventDetailsGroupBox
			//
			resources.ApplyResources(this.m_EventDetailsGroupBox, "m_EventDetailsGroupBox");
			this.m_EventDetailsGroupBox.Controls.Add(this.m_ReminderPanel);
			this.m_EventDetailsGroupBox.Controls.Add(this.m_EventTimePanel);
			this.m_EventDetailsGroupBox.Controls.Add(this.m_SubjectLabel);
			this.m_EventDetailsGroupBox.Controls.Add(this.m_SubjectTextBox);
			this.m_EventDetailsGroupBox.Name = "m_EventDetailsGroupBox";
			this.m_EventDetailsGroupBox.TabStop = false;
			//
			// m_ReminderPanel
			//
			resources.ApplyResources(this.m_ReminderPanel, "m_ReminderPanel");
			this.m_ReminderPanel.Controls.Add(this.m_ReminderLabel);
			this.m_ReminderPanel.Controls.Add(this.m_ReminderComboBox);
			this.m_ReminderPanel.Name = "m_ReminderPanel";
			//
			// m_EventTimePanel
			//
			resources.ApplyResources(this.m_EventTimePanel, "m_EventTimePanel");
			this.m_EventTimePanel.Controls.Add(this.m_RecurrInfoTextBox);
			this.m_EventTimePanel.Controls.Add(this._EventStartDateCombo);
			this.m_EventTimePanel.Controls.Add(this.m_RecurrLabel);
			this.m_EventTimePanel.Controls.Add(this._EventStartTimeCombo);
			this.m_EventTimePanel.Controls.Add(this.m_StartTimeLabel);
			this.m_EventTimePanel.Controls.Add(this.m_EndTimeLabel);
			this.m_EventTimePanel.Controls.Add(this._EventEndDateCombo);
			this.m_EventTimePanel.Controls.Add(this._EventEndTimeCombo);
			this.m_EventTimePanel.Name = "m_EventTimePanel";
			//
			// _EventStartDateCombo
			//
			resources.ApplyResources(this._EventStartDateCombo, "_EventStartDateCombo");
			this._EventStartDateCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this._EventStartDateCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
			this._EventStartDateCombo.Name = "_EventStartDateCombo";
			this._EventStartDateCombo.ValueChanged += new System.EventHandler(this.OnEventStartDateValue_Changed);
			//
			// _EventEndDateCombo
			//
			resources.ApplyResources(this._EventEndDateCombo, "_EventEndDateCombo");
			this._EventEndDateCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this._EventEndDateCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
			this._EventEndDateCombo.Name = "_EventEndDateCombo";
			this._EventEndDateCombo.ValueChanged += new System.EventHandler(this.OnEventEndDateValue_Changed);
			//
			// _EventStartTimeCombo
			//
			resources.ApplyResources(this._EventStartTimeCombo, "_EventStartTimeCombo");
			this._EventStartTimeCombo.DropDownCalendar.Enabled = ((bool)(resources.GetObject("_EventStartTimeCombo.DropDownCalendar.Enabled")));
			this._EventStartTimeCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this._EventStartTimeCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
			this._EventStartTimeCombo.Name = "_EventStartTimeCombo";
			this._EventStartTimeCombo.ShowDropDown = false;
			this._EventStartTimeCombo.ShowUpDown = true;
			this._EventStartTimeCombo.ValueChanged += new System.EventHandler(this.OnEventStartTimeValue_Changed);
			//
			// _EventEndTimeCombo
			//
			resources.ApplyResources(this._EventEndTimeCombo, "_EventEndTimeCombo");
			this._EventEndTimeCombo.DropDownCalendar.Enabled = ((bool)(resources.GetObject("_EventEndTimeCombo.DropDownCalendar.Enabled")));
			this._EventEndTimeCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			this._EventEndTimeCombo.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom;
			this._EventEndTimeCombo.Name = "_EventEndTimeCombo";
			this._EventEndTimeCombo.ShowDropDown = false;
			this._EventEndTimeCombo.ShowUpDown = true;
			this._EventEndTimeCombo.ValueChanged += new System.EventHandler(this.OnEventEndTimeValue_Changed);
			//
			// m_StartTimeLabel
			//
			resources.ApplyResources(this.m_StartTimeLabel, "m_StartTimeLabel");
			this.m_StartTimeLabel.Name = "m_StartTimeLabel";
			//
			// m_EndTimeLabel
			//
			resources.ApplyResources(this.m_EndTimeLabel, "m_EndTimeLabel");
			this.m_EndTimeLabel.Name = "m_EndTimeLabel";
			//
			// m_SubjectLabel
			//
			resources.ApplyResources(this.m_SubjectLabel, "m_SubjectLabel");
			this.m_SubjectLabel.BackColor = System.Drawing.SystemColors.Menu;
			this.m_SubjectLabel.Name = "m_SubjectLabel";
			//
			// m_SubjectTextBox
			//
			resources.ApplyResources(this.m_SubjectTextBox, "m_SubjectTextBox");
			this.m_SubjectTextBox.Name = "m_SubjectTextBox";
			this.m_SubjectTextBox.TextChanged += new System.EventHandler(this.OnTextBoxText_Changed);
			//
			// m_TextGroupBox
			//
			resources.ApplyResources(this.m_TextGroupBox, "m_TextGroupBox");
			this.m_TextGroupBox.Controls.Add(this.m_TextTextBox);
			this.m_TextGroupBox.Name = "m_TextGroupBox";
			this.m_TextGroupBox.TabStop = false;
			//
			// toolBarButton1
			//
			resources.ApplyResources(this.toolBarButton1, "toolBarButton1");
			this.toolBarButton1.Name = "toolBarButton1";
			//
			// toolBarButton3
			//
			resources.ApplyResources(this.toolBarButton3, "toolBarButton3");
			this.toolBarButton3.Name = "toolBarButton3";
			//
			// m_AppointmentToolbar
			//
			resources.ApplyResources(this.m_AppointmentToolbar, "m_AppointmentToolbar");
			this.m_AppointmentToolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton1,
            this.toolBarButton2,
            this.toolBarButton3});
			this.m_AppointmentToolbar.ImageList = this.imageList1;
			this.m_AppointmentToolbar.Name = "m_AppointmentToolbar";
			this.m_AppointmentToolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.OnAppointmentToolbar_Click);
			//
			// imgAppointments
			//
			this.imgAppointments.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgAppointments.ImageStream")));
			this.imgAppointments.TransparentColor = System.Drawing.Color.Transparent;
			this.imgAppointments.Images.SetKeyName(0, "");
			this.imgAppointments.Images.SetKeyName(1, "");
			this.imgAppointments.Images.SetKeyName(2, "");
			this.imgAppointments.Images.SetKeyName(3, "");
			this.imgAppointments.Images.SetKeyName(4, "");
			this.imgAppointments.Images.SetKeyName(5, "");
			this.imgAppointments.Images.SetKeyName(6, "");
			this.imgAppointments.Images.SetKeyName(7, "");
			this.imgAppointments.Images.SetKeyName(8, "");
			this.imgAppointments.Images.SetKeyName(9, "");
			this.imgAppointments.Images.SetKeyName(10, "");
			//
			// m_EventPropPanel
			//
			this.m_EventPropPanel.BackColor = System.Drawing.Color.White;
			this.m_EventPropPanel.Controls.Add(this.m_TextGroupBox);
			this.m_EventPropPanel.Controls.Add(this.m_EventPropGroupBox);
			resources.ApplyResources(this.m_EventPropPanel, "m_EventPropPanel");
			this.m_EventPropPanel.Name = "m_EventPropPanel";
			//
			// $this
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_EventPropPanel);
			this.Controls.Add(this.m_EventlDetailsPanel);
			this.Controls.Add(this.m_AppointmentToolbar);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AppointmentForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppointmentForm_Closing);
			this.m_EventPropGroupBox.ResumeLayout(false);
			this.m_EventPropGroupBox.PerformLayout();
			this.m_EventTypeGroupBox.ResumeLayout(false);
			this.m_EventTypeGroupBox.PerformLayout();
			this.m_EventlDetailsPanel.ResumeLayout(false);
			this.m_EventDetailsGroupBox.ResumeLayout(false);
			this.m_EventDetailsGroupBox.PerformLayout();
			this.m_ReminderPanel.ResumeLayout(false);
			this.m_ReminderPanel.PerformLayout();
			this.m_EventTimePanel.ResumeLayout(false);
			this.m_EventTimePanel.PerformLayout();
			this.m_TextGroupBox.ResumeLayout(false);
			this.m_TextGroupBox.PerformLayout();
			this.m_EventPropPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Helper Functions

		/// <summary>
		/// Called once from the constructor after InitializeComponent. Date combos use the
		/// configured short date pattern and time combos the short time pattern, all within the
		/// configured min and max. Each list holds ComboItem entries whose Value is the enum value,
		/// so SaveAppointment can cast SelectedItem.Value back.
		/// </summary>
		private void InitComboBoxes()
		{
			_EventStartDateCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			_EventStartDateCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
			_EventStartDateCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
			_EventStartDateCombo.DateFormat = DateFormat.Custom;
			_EventStartDateCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortDatePattern;

			_EventEndDateCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
			_EventEndDateCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
			_EventEndDateCombo.DateFormat = DateFormat.Custom;
			_EventEndDateCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortDatePattern;

			_EventStartTimeCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
			_EventStartTimeCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
			_EventStartTimeCombo.DateFormat = DateFormat.Custom;
			_EventStartTimeCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortTimePattern;

			_EventEndTimeCombo.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
			_EventEndTimeCombo.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;
			_EventEndTimeCombo.DateFormat = DateFormat.Custom;
			_EventEndTimeCombo.CustomFormat = ContentManager.Configuration.DateTimePattern.ShortTimePattern;

			if ((EventTypeDescr.EventTypesDescrDict != null) && (EventTypeDescr.EventTypesDescrDict.Count > 0))
			{
				foreach (var evTD in EventTypeDescr.EventTypesDescrDict)
					m_EventSubTypeComboBox.Items.Add(new ComboItem(Parser.Localize.Localize.ToLocalized(evTD.Key), evTD.Key));
			}

			// Selects GeneralEvent, or index 0 when it is not among the dictionary keys.
			m_EventSubTypeComboBox.SelectedIndex = EventSubTypeComboSelIndex(EventSubType.GeneralEvent);
			m_EventSubTypeComboBox.DisplayMember = "Text";
			m_EventSubTypeComboBox.ValueMember = "Value";

			Array arrPriorities = Enum.GetValues(typeof(Parser.Calendar.Priority));
			if ((arrPriorities != null) && (arrPriorities.Length > 0))
			{
				foreach (Parser.Calendar.Priority SType in arrPriorities)
					m_PriorityComboBox.Items.Add(new ComboItem(Parser.Localize.Localize.ToLocalized(SType), SType));
			}

			// The default priority is the second value returned by Enum.GetValues; status defaults
			// to the first.
			m_PriorityComboBox.SelectedIndex = 1;
			m_PriorityComboBox.DisplayMember = "Text";
			m_PriorityComboBox.ValueMember = "Value";

			Array arrStatus = Enum.GetValues(typeof(Parser.Calendar.Status));
			if ((arrStatus != null) && (arrStatus.Length > 0))
			{
				foreach (Parser.Calendar.Status SType in arrStatus)
					m_EventStatusCombo.Items.Add(new ComboItem(Parser.Localize.Localize.ToLocalized(SType), SType));
			}
				
			m_EventStatusCombo.SelectedIndex = 0;
			m_EventStatusCombo.DisplayMember = "Text";
			m_EventStatusCombo.ValueMember = "Value";

			// A new form starts with a 30-minute span that the ScheduleApp setter then overwrites.
			// The guard is still true here, so the end-time handler does not run.
			_EventEndTimeCombo.Value = _EventStartTimeCombo.Value.AddMinutes(30);

			m_CalendarRadioBtn.Select();
		}

		/// <summary>
		/// Makes the text boxes read-only and disables the date, time, priority and reminder
		/// combos. Every toolbar button except the last, the recurrence button, is disabled; the
		/// last is disabled as well unless the appointment is recurring, so a read-only series can
		/// still open its pattern.
		/// </summary>
		private void DisableControls()
		{
			m_TextTextBox.ReadOnly = m_SubjectTextBox.ReadOnly = m_LocationTextBox.ReadOnly = true;
			
			m_PriorityComboBox.Enabled = _EventEndTimeCombo.Enabled = _EventEndDateCombo.Enabled =
			_EventStartDateCombo.Enabled = _EventStartTimeCombo.Enabled = false;

			m_ReminderComboBox.Enabled = false;

			if (m_AppointmentToolbar.Buttons != null)
			{
				for (int i=0, count = m_AppointmentToolbar.Buttons.Count-1; i < count; i++)
					m_AppointmentToolbar.Buttons[i].Enabled = false;

				if (ReadOnly && !ScheduleApp.IsRecurring)m_AppointmentToolbar.Buttons[m_AppointmentToolbar.Buttons.Count-1].Enabled = false;
			}
		}

		/// <summary>
		/// Rebuilds the reminder list each time an appointment is loaded. In order the items are
		/// none (TimeSpan.MinValue as marker), 0, 5, 10, 15 and 30 minutes, then 1 to 12 hours, 18
		/// in all; 15 minutes is the default selection.
		/// </summary>
		private void FillReminderCombo()
		{
			m_ReminderComboBox.Items.Clear();
			m_ReminderComboBox.DisplayMember = "Text";

			ComboItem item = new ComboItem(string.Format(Localization.Properties.Resources.g_strNone, new object[] {}), System.TimeSpan.MinValue);
			m_ReminderComboBox.Items.Add(item);

			item = new ComboItem(string.Format("0 {0}", Localization.Properties.Resources.g_strMinutes), TimeSpan.Zero);
			m_ReminderComboBox.Items.Add(item);

			item = new ComboItem(string.Format("5 {0}", Localization.Properties.Resources.g_strMinutes), new TimeSpan(0,5,0));
			m_ReminderComboBox.Items.Add(item);

			item = new ComboItem(string.Format("10 {0}", Localization.Properties.Resources.g_strMinutes), new TimeSpan(0,10,0));
			m_ReminderComboBox.Items.Add(item);

			item = new ComboItem(string.Format("15 {0}", Localization.Properties.Resources.g_strMinutes), new TimeSpan(0,15,0));
			m_ReminderComboBox.Items.Add(item);

			m_ReminderComboBox.SelectedItem = item;

			item = new ComboItem(string.Format("30 {0}", Localization.Properties.Resources.g_strMinutes), new TimeSpan(0, 30, 0));
			m_ReminderComboBox.Items.Add(item);

			for (int i = 1; i < 13; i++)
			{
				// Example: i = 1 gives "1" with the singular hour string, and i = 2 gives "2" with
				// the plural.
				item = new ComboItem(string.Format("{0} {1}", i, (1 == i) ? Localization.Properties.Resources.g_strHour : Localization.Properties.Resources.g_strHours),
									new TimeSpan(i, 0, 0));
				m_ReminderComboBox.Items.Add(item);
			}

			item = null;

			// Configure Reminders
			if (m_Appointment != null)
			{
				// A disabled reminder selects none, whatever interval it holds.
				if (!m_Appointment.Reminder.Enabled)
				{
					m_ReminderComboBox.SelectedIndex = 0;
					return;
				}

				int count = m_ReminderComboBox.Items.Count;
				if (count == 0) return;

				TimeSpan tsLast = (TimeSpan)((ComboItem)m_ReminderComboBox.Items[count - 1]).Value;

				// Intervals of 12 hours or more select the last item.
				if (m_Appointment.Reminder.ReminderInterval >= tsLast)
				{
					m_ReminderComboBox.SelectedIndex = count - 1;
					return;
				}

				// Walks neighbouring item pairs (j, i) upward from 0 minutes to find the pair that
				// brackets the interval. An exact match picks j; otherwise the later item wins
				// when the interval's Minutes component is 30 or more. For 20 minutes (between 15
				// and 30, Minutes 20) it picks 15 minutes; for 90 minutes (between 1 and 2 hours,
				// Minutes 30) it picks 2 hours. A negative interval matches no pair and keeps the
				// 15-minute default.
				int j = 1;
				for (int i = 2; i < count; i++)
				{
					ComboItem firstItem		= (ComboItem)m_ReminderComboBox.Items[j];
					TimeSpan firstItemSpan	= (TimeSpan)firstItem.Value;

					ComboItem secItem		= (ComboItem)m_ReminderComboBox.Items[i];
					TimeSpan secItemSpan	= (TimeSpan)secItem.Value;

					TimeSpan tsInterval		= m_Appointment.Reminder.ReminderInterval;

					if (tsInterval >= firstItemSpan && tsInterval < secItemSpan)
					{
						if (tsInterval == firstItemSpan) 
						{
							m_ReminderComboBox.SelectedIndex = j;
							return;
						}

						m_ReminderComboBox.SelectedIndex = tsInterval.Minutes - 30 >= 0 ? i : j;
						return;
					}

					j++;
				}
			}
		}

		/// <summary>
		/// m_ReminderPanel.Tag doubles as a layout marker: it holds the panel's original location
		/// while the recurring layout is active and is null otherwise, so repeated calls with the
		/// same argument do not move the panel twice.
		/// </summary>
		private void ChangeEventView(bool _bRecurring)
		{
			if (_bRecurring)
			{
				if (RP != null) m_RecurrInfoTextBox.Text = CalendarPage.GetRecurrenceInfoText(RP);
				
				if (m_ReminderPanel.Tag == null)
				{
					ReccCtrlsVisible(true);
					EventTimeCtrlsVisible(false);
					
					m_ReminderPanel.Tag = m_ReminderPanel.Location;
					// The reminder panel moves up into the hidden time panel's area, placed below
					// its top by one reminder panel height plus 3 pixels.
					m_ReminderPanel.Location = new Point(m_EventTimePanel.Location.X, 
															m_EventTimePanel.Location.Y + m_ReminderPanel.Size.Height + 3);
				}
			}
			else
			{
				m_RecurrInfoTextBox.Text = Localization.Properties.Resources.g_strNone;

				if (m_ReminderPanel.Tag != null)
				{
					m_ReminderPanel.Location = (Point)m_ReminderPanel.Tag;
					m_ReminderPanel.Tag = null;

					ReccCtrlsVisible(false);
					EventTimeCtrlsVisible(true);
				}
			}
		}

		/// <summary>
		/// The recurrence button is the last toolbar button.
		/// </summary>
		private void DisableProperties(bool _bDisableRecBtn)
		{
			if (_bDisableRecBtn)
			{
				int count = m_AppointmentToolbar.Buttons.Count;
				if (count > 0) m_AppointmentToolbar.Buttons[count-1].Enabled = false;
			}

			m_TaskRadioBtn.Enabled = m_LocationTextBox.Enabled = m_EventStatusCombo.Enabled = 
			m_PriorityComboBox.Enabled = m_CalendarRadioBtn.Enabled = m_EventSubTypeComboBox.Enabled = false;
		}

		private void ReccCtrlsVisible(bool _bVisible)
		{
			m_RecurrInfoTextBox.Visible = m_RecurrLabel.Visible = _bVisible;
		}

		private void EventTimeCtrlsVisible(bool _bVisible)
		{
			m_EndTimeLabel.Visible = m_StartTimeLabel.Visible = _EventEndDateCombo.Visible = 
			_EventEndTimeCombo.Visible = _EventStartDateCombo.Visible = _EventStartTimeCombo.Visible = _bVisible;
		}

		/// <summary>
		/// Writes the controls back into the appointment and its EventDataInfo tag. Only the fields
		/// that are visible for the chosen type are taken: tasks store an empty location, and
		/// calendar events store Normal priority and NotStarted status.
		/// </summary>
		private void SaveAppointment()
		{
			// The flag is cleared first. An appointment whose Tag holds no EventDataInfo is
			// given one.
			AppointmentChanged = false;

			EventDataInfo infoData = m_Appointment.Tag as EventDataInfo;
			if (infoData == null) m_Appointment.Tag = infoData = new EventDataInfo();


			// event type
			infoData.Type = m_TaskRadioBtn.Checked ? EventType.Task : EventType.Event;

			// event sub type
			infoData.SubType = m_EventSubTypeComboBox.SelectedItem != null ?
								(EventSubType)((ComboItem)m_EventSubTypeComboBox.SelectedItem).Value : 
								unchecked((EventSubType) int.MinValue);

			// location
			infoData.Location = m_CalendarRadioBtn.Checked ? m_LocationTextBox.Text : string.Empty;
			
			// priority
			infoData.Priority = m_TaskRadioBtn.Checked ? (Parser.Calendar.Priority)((ComboItem)m_PriorityComboBox.SelectedItem).Value : Parser.Calendar.Priority.Normal;

			// status
			infoData.Status = m_TaskRadioBtn.Checked ? (Parser.Calendar.Status)((ComboItem)m_EventStatusCombo.SelectedItem).Value : Parser.Calendar.Status.NotStarted;

			// REMINDER INIT
			if (m_ReminderComboBox.SelectedItem != null)
			{
				// The none item carries TimeSpan.MinValue, which disables the reminder and leaves
				// the previous interval as it was.
				TimeSpan tsRem = (TimeSpan)((ComboItem)m_ReminderComboBox.SelectedItem).Value;

				m_Appointment.Reminder.Enabled = (TimeSpan.MinValue != tsRem);
				if (m_Appointment.Reminder.Enabled) m_Appointment.Reminder.ReminderInterval = tsRem;
			}

			DateTime DT_Start, DT_End;
			// In the single-event layout the dates come from the combos, with an end before the
			// start clamped to the start.
			if (_EventStartDateCombo.Visible && _EventEndDateCombo.Visible) GetStartEndDate(out DT_Start, out DT_End);
			else
			{
				// In the recurring layout the appointment covers the first occurrence, from the
				// pattern start date plus StartTime to the same date plus EndTime. Example:
				// StartTime 09:00 and EndTime 10:30 give 09:00 to 10:30 on the pattern's start
				// day.
				DT_Start = (DT_End = RP.PatternStartDate).Add(RP.StartTime);
				DT_End = RP.PatternStartDate.Add(RP.EndTime);
			}
			
			m_Appointment.Move(DT_Start, DT_End);

			// A single occurrence taken out of its series keeps the pattern it already has.
			if (!SingleEvOutOfSeries) m_Appointment.RecurrencePattern = RP;
			
			// When the subject is unchanged, Text is cleared first, so the next line always
			// assigns a different value.
			if (m_Appointment.Text == m_SubjectTextBox.Text) m_Appointment.Text = string.Empty;

			m_Appointment.Text = m_SubjectTextBox.Text;
			m_Appointment.Description = m_TextTextBox.Text;
		}

		/// <summary>
		/// Returns false, with the end clamped to the start, when the end falls before the start.
		/// In the recurring layout with a pattern, the range runs from the pattern's first start to
		/// PatternEndDate plus EndTime; with no pattern the combo values are kept.
		/// </summary>
		private bool GetStartEndDate(out DateTime _DT_Start, out DateTime _DT_End)
		{
			FetchStartEndTime(out _DT_Start, out _DT_End);
			if (!_EventStartDateCombo.Visible || !_EventEndDateCombo.Visible)
			{
				if (RP != null)
				{
					_DT_Start	= RP.PatternStartDate.Add(RP.StartTime);
					_DT_End		= RP.PatternEndDate.Add(RP.EndTime);
				}
			}

			if (_DT_End < _DT_Start) 
			{ 
				_DT_End = _DT_Start; 
				return false; 
			}
			return true;
		}

		private void FetchStartEndTime(out DateTime _DT_Start, out DateTime _DT_End)
		{
			// Takes the date from the date combo and the time of day from the time combo: a date
			// combo on some day with a time combo at 14:30 yields that day at 14:30.
			_DT_Start = _EventStartDateCombo.Value.Date.Add(_EventStartTimeCombo.Value.TimeOfDay);
			_DT_End = _EventEndDateCombo.Value.Date.Add(_EventEndTimeCombo.Value.TimeOfDay);
		}

		private void FetchStartEndDate(out DateTime _DT_Start, out DateTime _DT_End)
		{
			// Date parts only; the date handlers compare these.
			_DT_Start = _EventStartDateCombo.Value.Date;
			_DT_End = _EventEndDateCombo.Value.Date;
		}

		/// <summary>
		/// Also returns the end of the appointment itself for RecurrenceForm. That end comes from
		/// the combos in the single-event layout, otherwise from the first occurrence's end in RP,
		/// or from the appointment's own EndTime when there is no pattern.
		/// </summary>
		private bool GetStartEndDate(out DateTime _DT_ReccStart, out DateTime _DT_ReccEnd, out DateTime _DT_AppEnd)
		{
			bool bRes = GetStartEndDate(out _DT_ReccStart, out _DT_ReccEnd);

			if (_EventStartDateCombo.Visible && _EventEndDateCombo.Visible)
				_DT_AppEnd = _EventEndDateCombo.Value.Date.Add(_EventEndTimeCombo.Value.TimeOfDay);
			else _DT_AppEnd = RP == null ? m_Appointment.EndTime : RP.PatternStartDate.Add(RP.EndTime);

			return bRes;
		}

		private bool ValidateUserInput()
		{
			// In the recurring layout the combos are hidden and their values unused, so nothing is
			// checked.
			if (!_EventStartDateCombo.Visible || !_EventEndDateCombo.Visible) return true;

			DateTime DT_Start = _EventStartDateCombo.Value.Date.Add(_EventStartTimeCombo.Value.TimeOfDay);
			if (DT_Start > _EventEndDateCombo.Value.Date.Add(_EventEndTimeCombo.Value.TimeOfDay))
			{
				_EventEndDateCombo.Focus();
				// The message is built from the end and start label captions with their colons
				// removed.
				string SStrDescr = string.Format(Localization.Properties.Resources.g_strValueMustBeBigger, Localization.Properties.Resources.g_strDateTime, m_EndTimeLabel.Text, m_StartTimeLabel.Text).Replace(":", string.Empty);
				MessageBox.Show(SStrDescr, ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the index whose item Value equals subType, or 0 when none does; each item is
		/// cast to ComboItem.
		/// </summary>
		private int EventSubTypeComboSelIndex(EventSubType subType)
		{
			if ((m_EventSubTypeComboBox != null) && (m_EventSubTypeComboBox.Items != null))
			{
				for (int i = 0, count = m_EventSubTypeComboBox.Items.Count; i < count; i++)
				{
					if (subType == (EventSubType)((ComboItem)m_EventSubTypeComboBox.Items[i]).Value)
						return i;
				}	
			}
			
			return 0;
		}

		/// <summary>
		/// Returns the matching index, or 1, the same default that InitComboBoxes selects; entries
		/// that are not ComboItem are skipped.
		/// </summary>
		private int PriorityComboSelIndex(Parser.Calendar.Priority _PType)
		{
			if ((m_PriorityComboBox != null) && (m_PriorityComboBox.Items != null))
			{
				for (int i = 0, count = m_PriorityComboBox.Items.Count; i < count; i++)
				{
					if (m_PriorityComboBox.Items[i] as ComboItem != null)
					{
						if (_PType == (Parser.Calendar.Priority)((ComboItem)m_PriorityComboBox.Items[i]).Value)
							return i;
					}
				}
			}
			
			return 1;
		}

		/// <summary>
		/// Returns the matching index, or 1 when no status matches.
		/// </summary>
		private int EventStatusComboSelIndex(Parser.Calendar.Status _SType)
		{
			if ((m_EventStatusCombo != null) && (m_EventStatusCombo.Items != null))
			{
				for (int i = 0, count = m_EventStatusCombo.Items.Count; i < count; i++)
				{
					if (_SType == (Parser.Calendar.Status)((ComboItem)m_EventStatusCombo.Items[i]).Value)
						return i;
				}	
			}
			
			return 1;
		}
		private void DisplayInfoText()
		{
		}

		#endregion
		#endregion

		#region controls

		private System.Windows.Forms.Label m_EventStatusLabel;
		private System.Windows.Forms.ComboBox m_EventStatusCombo;
		private System.Windows.Forms.ComboBox m_EventSubTypeComboBox;
		private System.Windows.Forms.RadioButton m_TaskRadioBtn;
		private System.Windows.Forms.TextBox m_LocationTextBox;
		private System.Windows.Forms.Label m_LocationLabel;
		private System.Windows.Forms.ComboBox m_PriorityComboBox;
		private System.Windows.Forms.Label m_PriorityLabel;
		private System.Windows.Forms.GroupBox m_EventPropGroupBox;
		private System.Windows.Forms.RadioButton m_CalendarRadioBtn;
		private System.Windows.Forms.GroupBox m_EventTypeGroupBox;
		private System.Windows.Forms.Label m_EventSubTypeLabel;
		private System.Windows.Forms.TextBox m_RecurrInfoTextBox;
		private System.Windows.Forms.Label m_ReminderLabel;
		private System.Windows.Forms.Label m_RecurrLabel;
		private System.Windows.Forms.TextBox m_TextTextBox;
		private System.Windows.Forms.ComboBox m_ReminderComboBox;
		private System.Windows.Forms.ImageList imageList1;
		private Janus.Windows.CalendarCombo.CalendarCombo _EventEndDateCombo;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.Panel m_EventlDetailsPanel;
		private System.Windows.Forms.GroupBox m_TextGroupBox;
		private System.Windows.Forms.GroupBox m_EventDetailsGroupBox;
		private Janus.Windows.CalendarCombo.CalendarCombo _EventEndTimeCombo;
		private System.Windows.Forms.Label m_EndTimeLabel;
		private System.Windows.Forms.Label m_StartTimeLabel;
		private System.Windows.Forms.Label m_SubjectLabel;
		private Janus.Windows.CalendarCombo.CalendarCombo _EventStartTimeCombo;
		/// <summary>
		/// The four CalendarCombo fields form a date and time pair for the start and another for
		/// the end, and FetchStartEndTime reads each pair together.
		/// </summary>
		private Janus.Windows.CalendarCombo.CalendarCombo _EventStartDateCombo;
		private System.Windows.Forms.TextBox m_SubjectTextBox;

		#endregion

		#region Windows Form Designer generated code
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBar m_AppointmentToolbar;
		private System.Windows.Forms.ImageList imgAppointments;
		private System.Windows.Forms.Panel m_EventPropPanel;
		/// <summary>
		/// Its Tag holds the original location while the recurring layout is active;
		/// ChangeEventView sets and clears it.
		/// </summary>
		private System.Windows.Forms.Panel m_ReminderPanel;
		private System.Windows.Forms.Panel m_EventTimePanel;
		private System.ComponentModel.IContainer components;
		#endregion
	}
}
