/*
 * Shows one set of calendar appointments in two views: a Janus Schedule with a linked date
 * calendar, and a GridEX grid whose rows wrap each appointment in Aggregated<ScheduleAppointment>
 * with a 1-based Index and an IsChecked flag. Adding, editing, deleting and deserializing update
 * both the schedule's Appointments collection and the grid binding, then refresh the enabled
 * states of the menus and toolbars. Serialization walks the grid rows, converts the appointments
 * through ConvertOut and records the Index of each checked row; deserialization runs ConvertIn and
 * rebuilds both views. The events view prints the checked rows as a nine-column table over several
 * calls to PrintPage, keeping its progress in fields; the schedule view prints through
 * SchedulePrintDocument.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;
using System.Threading;
using Janus.Windows.Schedule;
using Janus.Windows.GridEX;
using Localization.Properties;
using Parser.Calendar;
using Wpf.Other;
using Logger;
using Utilities.Extensions;
using ExtendedPrint;
using Pages.Base;

namespace Pages.Calendar
{
    /// <summary>
    /// Page for the calendar content type; the constructor passes the Calendar type to the DataPage
    /// base, which supplies Count, the read-only and forensic flags and the serialization hooks
    /// used here.
    /// </summary>
    public class CalendarPage : Data.DataPage
    {
        private IContainer components;
        /// <summary>
        /// Prints the schedule control itself; InitializeComponent sets its Schedule to JSchedule,
        /// and it is used only while the schedule view is active.
        /// </summary>
        private SchedulePrintDocument SchedulePrintJanus;
        /// <summary>
        /// Holds the appointments shown in the schedule view; every add and delete path keeps its
        /// Appointments collection in step with the grid rows.
        /// </summary>
        private Janus.Windows.Schedule.Schedule JSchedule;
        private ImageList imgAppointments;
        /// <summary>
        /// Only one of ScheduleViewPanel and EventsViewPanel is visible at a time; the CurrentView
        /// setter switches them.
        /// </summary>
        private Panel ScheduleViewPanel;
        private Panel CalendarPlaceHolderPanel;
        /// <summary>
        /// Linked to JSchedule with SyncScheduleView selection, so picking dates here changes what
        /// the schedule shows.
        /// </summary>
        private Janus.Windows.Schedule.Calendar DatesJanusCalendar;
        private ToolBarButton toolbarSeparator4;
        private Panel EventsViewPanel;
        private ToolStripMenuItem menuCopy;
        private ToolBarButton toolbarSeparator1;
        private ToolBarButton btnPageSetup;
        private ToolBarButton btnNext;
        private ToolBarButton btnPrev;
        /// <summary>
        /// Navigation and day/week/month toolbar, visible only in the schedule view; its buttons
        /// are told apart by Name in CalendarToolbar_Click.
        /// </summary>
        private ToolBar m_CalendarToolbar;
        private ToolBarButton btnDay;
        private ToolBarButton btnWorkDays;
        private ToolBarButton btnWeek;
        private ToolBarButton btnMonth;
        private ImageList imgMain;
        private ContextMenuStrip m_DefaultMenu;
        private ToolStripMenuItem menuFind;
        private ToolStripSeparator m_ToolStripSeparator3;
        private ToolStripMenuItem menuView;
        private ToolStripMenuItem menuScheduleView;
        private ToolStripMenuItem menuEventsView;
        private ToolStripSeparator m_ToolStripSeparator2;
        private ToolStripMenuItem menuPrint;
        private ToolStripMenuItem menuPrintPreview;
        private ToolStripSeparator m_ToolStripSeparator4;
        private ToolStripMenuItem menuExport;
        private ToolStripMenuItem menuExportExcel;
        private ToolStripMenuItem menuImport;
        private ToolStripMenuItem menuImportExcel;
        private ToolStrip m_DefaultToolBar;
        private ToolStripButton btnCopy;
        /// <summary>
        /// Toolbar view selector; its items carry the same Tag strings "0" and "1" as the items of
        /// menuView, and SetView keeps both sets of check marks in step.
        /// </summary>
        private ToolStripDropDownButton btnView;
        private ToolStripMenuItem toolbarScheduleView;
        private ToolStripMenuItem toolbarEventsView;
        private ToolStripButton btnNewApp;
        private ToolStripButton btnDeleteApp;
        private ToolStripMenuItem menuDeleteApp;
        private ToolStripMenuItem menuNewApp;
        private ToolStripSeparator m_ToolStripSeparator1;
        /// <summary>
        /// Fraction of the margin width given to each of the nine print columns, in GetTitleRow
        /// order; they add up to 1.0, so on a margin 650 units wide the subject column gets 0.2 ×
        /// 650 = 130.
        /// </summary>
        private static readonly float[] fColumnsPersent = new float[] { 0.08f, 0.08f, 0.2f, 0.1f, 0.1f, 0.1f, 0.18f, 0.08f, 0.08f };
        /// <summary>
        /// Column widths in print units, computed by Init on the first page of each job; null until
        /// then and when nothing is checked.
        /// </summary>
        private float[] fColumnsWidth = null;
        /// <summary>
        /// Header row built once per print job by Init and redrawn at the top of every page.
        /// </summary>
        private Row TitleRow = null;
        /// <summary>
        /// Entry row carried between pages: a row that does not fit stays here, and PrintPage draws
        /// it first on the next page.
        /// </summary>
        private Row CurrentRow = null;
        /// <summary>
        /// 1-based page number of the current print job; page 1 triggers Init, and the value is
        /// printed in each footer.
        /// </summary>
        private int iCurrentPage = 0;
        /// <summary>
        /// Position in PrintItems of the next entry to print; it advances only once a row is drawn
        /// or skipped.
        /// </summary>
        private int iCurrentEntry = 0;

        private ToolBarButton toolbarSeparator3;
        private ToolStripMenuItem menuEditApp;
        /// <summary>
        /// The numeric values match the Tag strings "0" and "1" on the view menu items parsed by
        /// SetView, and they are stored as a uint in the CalendarViewMode setting.
        /// </summary>
        private enum CalendarViewType { Schedule = 0, Events = 1 };
        /// <summary>
        /// Backing field for CurrentView; its default is Schedule, so setting Schedule on a fresh
        /// page returns at once and leaves the panels as InitializeComponent laid them out.
        /// </summary>
        private CalendarViewType m_CurrentView;

        /// <summary>
        /// Opens AppointmentForm for a new or existing appointment and applies the result: Yes
        /// saves it, Abort deletes it, and any other result changes nothing. An appointment whose
        /// Schedule is null is treated as new. Returns false for a null appointment or when an
        /// exception is caught, otherwise true. singleEvOutOfSeries is passed through to the form
        /// and is set by ProcessApp when one occurrence of a series is being edited.
        /// </summary>
        private bool ProcessAppointment(ScheduleAppointment app, bool singleEvOutOfSeries)
        {
            if (null == app)
            {
                return false;
            }

            // Grid columns, row formatting and printing all read Item.Tag as EventDataInfo, so any
            // other Tag is replaced with an empty one before the form opens.
            if (!(app.Tag is EventDataInfo))
            {
                app.Tag = new EventDataInfo();
            }

            AppointmentForm appForm = null;
            try
            {
                // Finds the grid row wrapping this appointment by reference before the dialog
                // runs; it is null for a new appointment, and when Count is 0 the scan is skipped.
                GridEXRow aggregatedApp = 0 >= Count ? null : _DataGrid.GetDataRows().FirstOrDefault(
                    item => ((Aggregated<ScheduleAppointment>)item.DataRow).Item == app);

                // The form is read-only when the pack is read-only or in forensic mode; the last
                // argument is true when the appointment is not yet in any schedule, meaning it is
                // new.
                appForm = new AppointmentForm(app, PackIsReadOnly || ForensicMode, singleEvOutOfSeries,
                    null == app.Schedule);
                DialogResult dialogResult = appForm.ShowDialog();
                // Abort from the form means delete, so it goes to the else branch rather than
                // being ignored like Cancel.
                if (DialogResult.Abort != dialogResult)
                {
                    if (DialogResult.Yes == dialogResult)
                    {
                        if (null != app)
                        {
                            // Called on both the new and the edit path, before the appointment is
                            // placed in the schedule or the grid is refetched.
                            ConvertIn.UpdateAppointmentAppearance(app);

                            if ((null != app) && (null == app.Schedule))
                            {//new app should be added into schedule and list
                                // A new appointment goes into the schedule first. The grid list is
                                // then rebuilt by copying every current row wrapper into a fresh
                                // list and appending one for the new item with Index = count + 1;
                                // with 3 rows the new one gets Index 4.
                                JSchedule.Appointments.Add(app);
                                var lAgg = _DataGrid.GetDataRows().Aggregate(
                                    new List<Aggregated<ScheduleAppointment>>(), (seed, item) => {
                                        seed.Add((Aggregated<ScheduleAppointment>)item.DataRow);
                                        return seed;
                                    });

                                lAgg.Add(new Aggregated<ScheduleAppointment> { Item = app, Index = lAgg.Count + 1 });
                                // Rebinding replaces the grid's data source; InitGrid after it
                                // builds columns only if the grid has no root table yet.
                                _DataGrid.SetDataBinding(lAgg, string.Empty);

                                InitGrid();
                                // Same refresh sequence as NotifyUpdate: print and export states
                                // from the checked rows, copy and delete states from the
                                // selection, then the entry count.
                                DataGrid_CellValueChanged(_DataGrid, null);
                                DataGrid_SelectionChanged(_DataGrid, null);
                                Page_EntriesNumChanged();
                            }
                            else
                            {// edited app should be refetched
                                // For an edit the wrapper keeps pointing at the appointment, and
                                // Refetch makes the grid read the changed fields again.
                                if (null != aggregatedApp)
                                {
                                    ((Aggregated<ScheduleAppointment>)aggregatedApp.DataRow).Item = app;
                                }
                                _DataGrid.Refetch();
                            }
                        }
                        // Set for both new and edited appointments, so the page content is written
                        // out again.
                        SerializationRequired = true;
                    }
                }
                else
                {// remove selected
                    // The delete path goes through DeleteAppointment, which removes the
                    // appointment from both the schedule and the grid and renumbers the rows.
                    DeleteAppointment(new List<ScheduleAppointment>() { app });
                }
            }
            catch (Exception e)
            {
                // Any failure while showing or applying the form is logged and reported; the
                // finally block still disposes the form before false is returned.
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + e.Message + "\r\nStackTrace:\r\n" + e.StackTrace);
                MessageBox.Show("Failed to create/ update an event \n");
                return false;
            }
            finally
            {
                if (null != appForm)
                {
                    appForm.Dispose();
                    appForm = null;
                }
            }

            // select updated app row in Events View
            if (0 < Count)
            {
                // Moves the grid's current row to the last row, which after an add is the row just
                // appended; this runs after every outcome that did not throw, including cancel.
                _DataGrid.Row = _DataGrid.RowCount - 1;
            }

            // app was checked for null on entry, so this yields true whenever the method gets this
            // far.
            return (null != app);
        }

        /// <summary>
        /// Refresh sequence run after deletions: print and export states from the checked count,
        /// copy and delete states from the selection, then the entry count notice.
        /// </summary>
        private void NotifyUpdate()
        {
            DataGrid_CellValueChanged(_DataGrid, null);
            DataGrid_SelectionChanged(_DataGrid, null);
            Page_EntriesNumChanged();
        }

        /// <summary>
        /// Builds the list to delete from the active view: the schedule's selected appointments in
        /// the schedule view, or the appointments under the selected grid rows in the events view.
        /// Exceptions are logged only, and the wait cursor is always reset in finally.
        /// </summary>
        private void DeleteSelected()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                var delList = CalendarViewType.Schedule == CurrentView
                    ? JSchedule.SelectedAppointments.Cast<ScheduleAppointment>()
                        .Select(app1 => app1).ToList()
                    : SelectedItems.Select(row => row).ToList();
                DeleteAppointment(delList);
            }
            catch (Exception e)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + e.Message + "\r\nStackTrace:\r\n" + e.StackTrace);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Removes the given appointments from both views and returns true, or returns false for a
        /// null or empty list. When the list has as many items as the page's Count, everything is
        /// cleared at once; this case is chosen by comparing counts.
        /// </summary>
        private bool DeleteAppointment(IList<ScheduleAppointment> apps)
        {
            if ((null == apps) || (0 == apps.Count))
            {
                return false;
            }

            if (Count == apps.Count)
            {//all selected
                SerializationRequired = true;
                // Clearing the schedule and unbinding the grid empties both views without visiting
                // each row.
                JSchedule.Appointments.Clear();
                _DataGrid.SetDataBinding(null, string.Empty);
            }
            else
            {//some are selected
                // Walks the list from the end. An appointment found in the grid is removed from
                // the schedule and its grid row deleted; one not found in the grid is deleted
                // through the appointment itself. Each entry of the caller's list is set to null
                // once handled, so the list passed in is changed.
                for (int i = apps.Count - 1; 0 <= i; i--)
                {
                    SerializationRequired = true;

                    GridEXRow aggregatedApp = _DataGrid.GetDataRows().FirstOrDefault(
                        (aggApp) => ((Aggregated<ScheduleAppointment>)aggApp.DataRow).Item == apps[i]);
                    if (null != aggregatedApp)
                    {
                        JSchedule.Appointments.Remove(((Aggregated<ScheduleAppointment>)aggregatedApp.DataRow).Item);
                        aggregatedApp.Delete();
                        apps[i] = null;
                    }
                    else
                    {
                        apps[i].Delete();
                        apps[i] = null;
                    }
                }
            }
            // Deleting leaves gaps in Index, so UpdateIdx renumbers the remaining rows 1..n in
            // their old order before the views are refreshed.
            UpdateIdx();
            NotifyUpdate();
            return true;
        }

        /// <summary>
        /// Entry point for opening an existing appointment by double-click. For a recurring
        /// appointment in the schedule view it first asks whether to change this occurrence or the
        /// whole series; cancelling that dialog returns without opening the editor. In the events
        /// view, or for a non-recurring appointment, the editor opens directly with
        /// singleOutOfSeries false.
        /// </summary>
        private void ProcessApp(ScheduleAppointment schApp)
        {
            if (null == schApp)
            {
                return;
            }

            bool singleOutOfSeries = false;
            if (schApp.IsRecurring && CalendarViewType.Schedule == CurrentView)
            {
                var rDlg = new RecurrenceOptionDialog { ShowInTaskbar = false };

                rDlg.ShowRecurrenceOptionDialog(schApp.Text, false);
                if (DialogResult.OK != rDlg.DialogResult)
                {
                    return;
                }

                // Choosing the series swaps the clicked occurrence for its master appointment,
                // when there is one, so the editor changes the series itself.
                if (rDlg.ApplyToTheSeries && (null != schApp.MasterAppointment))
                {
                    schApp = schApp.MasterAppointment;
                }

                // When one occurrence is chosen, the editor is told to treat it as a single event
                // out of the series.
                singleOutOfSeries = !rDlg.ApplyToTheSeries;
            }

            ProcessAppointment(schApp, singleOutOfSeries);
        }

        /// <summary>
        /// Disposes the designer container, which owns the two image lists and the context menu
        /// created with it, then lets the base class dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires the controls: the schedule and date calendar inside ScheduleViewPanel,
        /// the grid and its toolstrip inside EventsViewPanel, the navigation toolbar and the
        /// context menu. The view selector items get Tag "0" or "1" to match CalendarViewType, and
        /// drag-and-drop, key, click and double-click events on the schedule, calendar, panel and
        /// grid are routed to this page's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarPage));
            this.SchedulePrintJanus = new Janus.Windows.Schedule.SchedulePrintDocument();
            this.JSchedule = new Janus.Windows.Schedule.Schedule();
            this.imgAppointments = new System.Windows.Forms.ImageList(this.components);
            this.ScheduleViewPanel = new System.Windows.Forms.Panel();
            this.CalendarPlaceHolderPanel = new System.Windows.Forms.Panel();
            this.DatesJanusCalendar = new Janus.Windows.Schedule.Calendar();
            this.m_DefaultToolBar = new System.Windows.Forms.ToolStrip();
            this.btnNewApp = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteApp = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnView = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbarScheduleView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarEventsView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarSeparator4 = new System.Windows.Forms.ToolBarButton();
            this.EventsViewPanel = new System.Windows.Forms.Panel();
            this.toolbarSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.btnPageSetup = new System.Windows.Forms.ToolBarButton();
            this.btnNext = new System.Windows.Forms.ToolBarButton();
            this.btnPrev = new System.Windows.Forms.ToolBarButton();
            this.m_CalendarToolbar = new System.Windows.Forms.ToolBar();
            this.btnDay = new System.Windows.Forms.ToolBarButton();
            this.btnWorkDays = new System.Windows.Forms.ToolBarButton();
            this.btnWeek = new System.Windows.Forms.ToolBarButton();
            this.btnMonth = new System.Windows.Forms.ToolBarButton();
            this.toolbarSeparator3 = new System.Windows.Forms.ToolBarButton();
            this.imgMain = new System.Windows.Forms.ImageList(this.components);
            this.m_DefaultMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuNewApp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditApp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeleteApp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuScheduleView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEventsView = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImportExcel = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.JSchedule)).BeginInit();
            this.ScheduleViewPanel.SuspendLayout();
            this.CalendarPlaceHolderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DatesJanusCalendar)).BeginInit();
            this.m_DefaultToolBar.SuspendLayout();
            this.EventsViewPanel.SuspendLayout();
            this.m_DefaultMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DataGrid
            // 
            this._DataGrid.ImageList = this.imgAppointments;
            resources.ApplyResources(this._DataGrid, "_DataGrid");
            this._DataGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DataGrid_KeyUp);
            this._DataGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);
            this._DataGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.DataGrid_CellValueChanged);
            this._DataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalendarKeyDown_Event);
            this._DataGrid.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.DataGrid_RowDoubleClick);
            this._DataGrid.SelectionChanged += new System.EventHandler(this.DataGrid_SelectionChanged);
            // 
            // SchedulePrintJanus
            // 
            resources.ApplyResources(this.SchedulePrintJanus, "SchedulePrintJanus");
            this.SchedulePrintJanus.GrayShading = false;
            this.SchedulePrintJanus.Schedule = this.JSchedule;
            // 
            // JSchedule
            // 
            this.JSchedule.AddNewMode = Janus.Windows.Schedule.AddNewMode.DoubleClick;
            this.JSchedule.AllowEdit = false;
            this.JSchedule.AllowDrop = true;
            resources.ApplyResources(this.JSchedule, "JSchedule");
            this.JSchedule.ImageList = this.imgAppointments;
            this.JSchedule.Name = "JSchedule";
            this.JSchedule.ShowFindAppointmentButtons = false;
            this.JSchedule.VerticalScrollPosition = 16;
            this.JSchedule.View = Janus.Windows.Schedule.ScheduleView.WorkWeek;
            this.JSchedule.VisualStyle = Janus.Windows.Schedule.VisualStyle.Office2007;
            this.JSchedule.ViewChanged += new System.EventHandler(this.ScheduleView_Changed);
            this.JSchedule.Click += new System.EventHandler(this.ScheduleGrid_Click);
            this.JSchedule.DoubleClick += new System.EventHandler(this.Schedule_DoubleClick);
            this.JSchedule.AppointmentDoubleClick += new Janus.Windows.Schedule.AppointmentEventHandler(this.Schedule_AppDoubleClick);
            this.JSchedule.DragDrop += new System.Windows.Forms.DragEventHandler(this.Page_DragDrop);
            this.JSchedule.DragEnter += new System.Windows.Forms.DragEventHandler(this.Page_DragEnter);
            this.JSchedule.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalendarKeyDown_Event);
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
            // ScheduleViewPanel
            // 
            this.ScheduleViewPanel.Controls.Add(this.JSchedule);
            this.ScheduleViewPanel.Controls.Add(this.CalendarPlaceHolderPanel);
            resources.ApplyResources(this.ScheduleViewPanel, "ScheduleViewPanel");
            this.ScheduleViewPanel.Name = "ScheduleViewPanel";
            this.ScheduleViewPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.Page_DragDrop);
            this.ScheduleViewPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.Page_DragEnter);
            // 
            // CalendarPlaceHolderPanel
            // 
            resources.ApplyResources(this.CalendarPlaceHolderPanel, "CalendarPlaceHolderPanel");
            this.CalendarPlaceHolderPanel.BackColor = System.Drawing.Color.White;
            this.CalendarPlaceHolderPanel.Controls.Add(this.DatesJanusCalendar);
            this.CalendarPlaceHolderPanel.Name = "CalendarPlaceHolderPanel";
            // 
            // DatesJanusCalendar
            // 
            this.DatesJanusCalendar.AllowDrop = true;
            resources.ApplyResources(this.DatesJanusCalendar, "DatesJanusCalendar");
            this.DatesJanusCalendar.Name = "DatesJanusCalendar";
            this.DatesJanusCalendar.Schedule = this.JSchedule;
            this.DatesJanusCalendar.SelectionStyle = Janus.Windows.Schedule.CalendarSelectionStyle.SyncScheduleView;
            this.DatesJanusCalendar.VisualStyle = Janus.Windows.Schedule.VisualStyle.Office2007;
            this.DatesJanusCalendar.DragDrop += new System.Windows.Forms.DragEventHandler(this.Page_DragDrop);
            this.DatesJanusCalendar.DragEnter += new System.Windows.Forms.DragEventHandler(this.Page_DragEnter);
            // 
            // m_DefaultToolBar
            // 
            this.m_DefaultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_DefaultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewApp,
            this.btnDeleteApp,
            this.btnCopy,
            this.btnView});
            resources.ApplyResources(this.m_DefaultToolBar, "m_DefaultToolBar");
            this.m_DefaultToolBar.Name = "m_DefaultToolBar";
            // 
            // btnNewApp
            // 
            resources.ApplyResources(this.btnNewApp, "btnNewApp");
            this.btnNewApp.Name = "btnNewApp";
            this.btnNewApp.Click += new EventHandler(MenuNewApp_Click);
            // 
            // btnDeleteApp
            // 
            resources.ApplyResources(this.btnDeleteApp, "btnDeleteApp");
            this.btnDeleteApp.Name = "btnDeleteApp";
            this.btnDeleteApp.Click += new EventHandler(MenuDeleteApp_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Click += new EventHandler(MenuCopy_Click);
            // 
            // btnView
            // 
            this.btnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarScheduleView,
            this.toolbarEventsView});
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.DropDownItemClicked += new ToolStripItemClickedEventHandler(MenuViewDropDownItem_Click);
            // 
            // toolbarScheduleView
            // 
            this.toolbarScheduleView.Checked = true;
            this.toolbarScheduleView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolbarScheduleView.Name = "toolbarScheduleView";
            resources.ApplyResources(this.toolbarScheduleView, "toolbarScheduleView");
            this.toolbarScheduleView.Tag = "0";
            // 
            // toolbarEventsView
            // 
            this.toolbarEventsView.Name = "toolbarEventsView";
            resources.ApplyResources(this.toolbarEventsView, "toolbarEventsView");
            this.toolbarEventsView.Tag = "1";
            // 
            // menuCopy
            // 
            resources.ApplyResources(this.menuCopy, "menuCopy");
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Click += new EventHandler(MenuCopy_Click);
            // 
            // toolbarSeparator4
            // 
            this.toolbarSeparator4.Name = "toolbarSeparator4";
            this.toolbarSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            resources.ApplyResources(this.toolbarSeparator4, "toolbarSeparator4");
            // 
            // EventsViewPanel
            // 
            this.EventsViewPanel.Controls.Add(this.m_DefaultToolBar);
            this.EventsViewPanel.Controls.Add(this._DataGrid);
            resources.ApplyResources(this.EventsViewPanel, "EventsViewPanel");
            this.EventsViewPanel.Name = "EventsViewPanel";
            this.EventsViewPanel.Controls.SetChildIndex(this._DataGrid, 0);
            this.EventsViewPanel.Controls.SetChildIndex(this.m_DefaultToolBar, 0);
            // 
            // toolbarSeparator1
            // 
            this.toolbarSeparator1.Name = "toolbarSeparator1";
            this.toolbarSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Name = "btnPageSetup";
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            // 
            // btnPrev
            // 
            resources.ApplyResources(this.btnPrev, "btnPrev");
            this.btnPrev.Name = "btnPrev";
            // 
            // m_CalendarToolbar
            // 
            resources.ApplyResources(this.m_CalendarToolbar, "m_CalendarToolbar");
            this.m_CalendarToolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btnPrev,
            this.btnNext,
            this.toolbarSeparator1,
            this.btnDay,
            this.btnWorkDays,
            this.btnWeek,
            this.btnMonth,
            this.toolbarSeparator3});
            this.m_CalendarToolbar.ImageList = this.imgMain;
            this.m_CalendarToolbar.Name = "m_CalendarToolbar";
            this.m_CalendarToolbar.ButtonClick += new ToolBarButtonClickEventHandler(this.CalendarToolbar_Click);
            // 
            // btnDay
            // 
            resources.ApplyResources(this.btnDay, "btnDay");
            this.btnDay.Name = "btnDay";
            this.btnDay.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // btnWorkDays
            // 
            resources.ApplyResources(this.btnWorkDays, "btnWorkDays");
            this.btnWorkDays.Name = "btnWorkDays";
            this.btnWorkDays.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // btnWeek
            // 
            resources.ApplyResources(this.btnWeek, "btnWeek");
            this.btnWeek.Name = "btnWeek";
            this.btnWeek.Pushed = true;
            this.btnWeek.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // btnMonth
            // 
            resources.ApplyResources(this.btnMonth, "btnMonth");
            this.btnMonth.Name = "btnMonth";
            this.btnMonth.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // toolbarSeparator3
            // 
            this.toolbarSeparator3.Name = "toolbarSeparator3";
            this.toolbarSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // imgMain
            // 
            this.imgMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMain.ImageStream")));
            this.imgMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMain.Images.SetKeyName(0, "");
            this.imgMain.Images.SetKeyName(1, "");
            this.imgMain.Images.SetKeyName(2, "");
            this.imgMain.Images.SetKeyName(3, "");
            this.imgMain.Images.SetKeyName(4, "");
            this.imgMain.Images.SetKeyName(5, "");
            this.imgMain.Images.SetKeyName(6, "");
            this.imgMain.Images.SetKeyName(7, "");
            this.imgMain.Images.SetKeyName(8, "");
            this.imgMain.Images.SetKeyName(9, "");
            this.imgMain.Images.SetKeyName(10, "");
            this.imgMain.Images.SetKeyName(11, "");
            this.imgMain.Images.SetKeyName(12, "");
            // 
            // m_DefaultMenu
            // 
            this.m_DefaultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNewApp,
            this.menuEditApp,
            this.menuDeleteApp,
            this.menuCopy,
            this.m_ToolStripSeparator1,
            this.menuView,
            this.m_ToolStripSeparator2,
            this.menuFind,
            this.m_ToolStripSeparator3,
            this.menuPrint,
            this.menuPrintPreview,
            this.m_ToolStripSeparator4,
            this.menuExport,
            this.menuImport});
            this.m_DefaultMenu.Name = "contextMenu";
            resources.ApplyResources(this.m_DefaultMenu, "m_DefaultMenu");
            // 
            // menuNewApp
            // 
            this.menuNewApp.Name = "menuNewApp";
            resources.ApplyResources(this.menuNewApp, "menuNewApp");
            this.menuNewApp.Click += new System.EventHandler(this.MenuNewApp_Click);
            // 
            // menuEditApp
            // 
            resources.ApplyResources(this.menuEditApp, "menuEditApp");
            this.menuEditApp.Name = "menuEditApp";
            // 
            // menuDeleteApp
            // 
            resources.ApplyResources(this.menuDeleteApp, "menuDeleteApp");
            this.menuDeleteApp.Name = "menuDeleteApp";
            this.menuDeleteApp.Click += new System.EventHandler(this.MenuDeleteApp_Click);
            // 
            // m_ToolStripSeparator1
            // 
            this.m_ToolStripSeparator1.Name = "m_ToolStripSeparator1";
            resources.ApplyResources(this.m_ToolStripSeparator1, "m_ToolStripSeparator1");
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuScheduleView,
            this.menuEventsView});
            this.menuView.Name = "menuView";
            resources.ApplyResources(this.menuView, "menuView");
            this.menuView.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.MenuViewDropDownItem_Click);
            // 
            // menuScheduleView
            // 
            this.menuScheduleView.Checked = true;
            this.menuScheduleView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuScheduleView.Name = "menuScheduleView";
            resources.ApplyResources(this.menuScheduleView, "menuScheduleView");
            this.menuScheduleView.Tag = "0";
            // 
            // menuEventsView
            // 
            this.menuEventsView.Name = "menuEventsView";
            resources.ApplyResources(this.menuEventsView, "menuEventsView");
            this.menuEventsView.Tag = "1";
            // 
            // m_ToolStripSeparator2
            // 
            this.m_ToolStripSeparator2.Name = "m_ToolStripSeparator2";
            resources.ApplyResources(this.m_ToolStripSeparator2, "m_ToolStripSeparator2");
            // 
            // menuFind
            // 
            resources.ApplyResources(this.menuFind, "menuFind");
            this.menuFind.Name = "menuFind";
            // 
            // m_ToolStripSeparator3
            // 
            this.m_ToolStripSeparator3.Name = "m_ToolStripSeparator3";
            resources.ApplyResources(this.m_ToolStripSeparator3, "m_ToolStripSeparator3");
            // 
            // menuPrint
            // 
            resources.ApplyResources(this.menuPrint, "menuPrint");
            this.menuPrint.Name = "menuPrint";
            this.menuPrint.Click += new System.EventHandler(this.MenuPrint_Click);
            // 
            // menuPrintPreview
            // 
            resources.ApplyResources(this.menuPrintPreview, "menuPrintPreview");
            this.menuPrintPreview.Name = "menuPrintPreview";
            this.menuPrintPreview.Click += new System.EventHandler(this.MenuPrintPreview_Click);
            // 
            // m_ToolStripSeparator4
            // 
            this.m_ToolStripSeparator4.Name = "m_ToolStripSeparator4";
            resources.ApplyResources(this.m_ToolStripSeparator4, "m_ToolStripSeparator4");
            // 
            // menuExport
            // 
            this.menuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExportExcel});
            this.menuExport.Name = "menuExport";
            resources.ApplyResources(this.menuExport, "menuExport");
            // 
            // menuExportExcel
            // 
            resources.ApplyResources(this.menuExportExcel, "menuExportExcel");
            this.menuExportExcel.Name = "menuExportExcel";
            this.menuExportExcel.Click += new System.EventHandler(this.MenuExportExcel_Click);
            // 
            // menuImport
            // 
            this.menuImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuImportExcel});
            resources.ApplyResources(this.menuImport, "menuImport");
            this.menuImport.Name = "menuImport";
            // 
            // menuImportExcel
            // 
            resources.ApplyResources(this.menuImportExcel, "menuImportExcel");
            this.menuImportExcel.Name = "menuImportExcel";
            // 
            // CalendarPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ScheduleViewPanel);
            this.Controls.Add(this.EventsViewPanel);
            this.Controls.Add(this.m_CalendarToolbar);
            this.Name = "CalendarViewer";
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.JSchedule)).EndInit();
            this.ScheduleViewPanel.ResumeLayout(false);
            this.ScheduleViewPanel.PerformLayout();
            this.CalendarPlaceHolderPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DatesJanusCalendar)).EndInit();
            this.m_DefaultToolBar.ResumeLayout(false);
            this.m_DefaultToolBar.PerformLayout();
            this.EventsViewPanel.ResumeLayout(false);
            this.EventsViewPanel.PerformLayout();
            this.m_DefaultMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Printing Methods
            /// <summary>
            /// Checked appointments captured by Init on the first page of a job; later pages print
            /// from this list even if checks change during the job.
            /// </summary>
            private IList<ScheduleAppointment> PrintItems { get; set; }

            /// <summary>
            /// Hands the begin-print and page handlers to ExtPrint, which runs the job; the two
            /// flags are ExtPrint's own options.
            /// </summary>
            private void Print()
            {
                ExtPrint.Print(new PrintEventHandler(PrintDoc_BeginPrint), 
                    new PrintPageEventHandler(PrintDoc_PrintPage), false, true);
            }

            /// <summary>
            /// Same handlers as Print, so the preview pages come out exactly as printed pages.
            /// </summary>
            private void PrintPreview()
            {
                ExtPrint.PrintPreview(new PrintEventHandler(PrintDoc_BeginPrint),
                    new PrintPageEventHandler(PrintDoc_PrintPage), true);
            }

            /// <summary>
            /// The paging fields outlive a job, so each new job restarts at page 1, the first entry
            /// and no header; without this a second print would carry on where the last one
            /// stopped.
            /// </summary>
            private void PrintDoc_BeginPrint(object sender, PrintEventArgs e)
            {
                iCurrentPage = 1;
                iCurrentEntry = 0;
                TitleRow = null;
                CurrentRow = null;
            }

            /// <summary>
            /// PrintPage's return value tells the print system whether to ask for another page.
            /// </summary>
            private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
            {
                e.HasMorePages = PrintPage(e.Graphics, e.MarginBounds);
            }

            /// <summary>
            /// Draws one page: the title, the header row, then as many entry rows as fit, and a
            /// footer with the page number. Returns true when entries remain for another page. On
            /// page 1 it calls Init; if nothing is checked it returns false before drawing
            /// anything.
            /// </summary>
            public bool PrintPage(Graphics graphics, Rectangle _MarginsRect)
            {
                float x = _MarginsRect.Left;
                float y = _MarginsRect.Top;

                // initialize
                if ((1 == iCurrentPage) && !Init(_MarginsRect, graphics, ExtendedPrint.ExPrint.CaptionFont))
                    return false;

                // The title combines the configured application title with the localized word for
                // calendar; its height plus 10 moves y down to where the header row starts.
                float captionHeight = BasePrint.DrawPageTitle(String.Format("{0} {1}", 
                    ContentManager.Configuration.AppConfig.Title, Resources.g_strCalendar), x, y, _MarginsRect.Width, graphics);
                y += captionHeight + 10.0f;

                // Keeps the same height as the title, plus 10, free at the bottom for the footer;
                // with a margin bottom of 1000 and a title 20 high, rows must end by 970 and the
                // footer is drawn at 980.
                float fYBottomLimit = _MarginsRect.Bottom - captionHeight - 10.0f;

                y += TitleRow.DrawRow(ExtendedPrint.ExPrint.LinePen, Brushes.Black, new PointF(x, y), graphics);
                // Position of the first entry row; comparing against it makes sure each page takes
                // at least one row, so a single oversized row cannot stall the job.
                float fRowsTop = y;

                while (iCurrentEntry < PrintItems.Count)
                {
                    if (null == CurrentRow)
                    {// process entry
                        // GetPrintRow returns null for an appointment whose Tag is not
                        // EventDataInfo; such an entry is skipped by the increment below without
                        // drawing anything.
                        CurrentRow = GetPrintRow(PrintItems[iCurrentEntry], graphics, ExtendedPrint.ExPrint.TextFont);
                    }

                    if (null != CurrentRow)
                    {
                        // A row that does not fit is kept in CurrentRow, and iCurrentEntry is not
                        // advanced, so the same row is drawn first on the next page. A row taller
                        // than a whole page is drawn at the top of its page, where it is cut off.
                        if (fYBottomLimit < (y + CurrentRow.RequiredHeight) && fRowsTop < y)
                        {// position more than available > new page
                            // The footer shows this page's number before it is incremented for the
                            // next call.
                            BasePrint.DrawPageFooter(String.Format("{0} {1}",
                                Resources.g_strPage, iCurrentPage), x, fYBottomLimit + 10.0f, _MarginsRect.Width, graphics);

                            iCurrentPage++;
                            return true;
                        }

                        y += CurrentRow.DrawRow(ExtendedPrint.ExPrint.LinePen, ExtendedPrint.ExPrint.TextBrush, new PointF(x, y), graphics);
                    }

                    iCurrentEntry++;
                    CurrentRow = null;
                }

                // All entries are drawn, so the last page gets its footer and false ends the job.
                BasePrint.DrawPageFooter(String.Format("{0} {1}",
                    Resources.g_strPage, iCurrentPage), x, fYBottomLimit + 10f, _MarginsRect.Width, graphics);

                return false;
            }

            /// <summary>
            /// Takes the checked appointments and, if there are any, turns the column fractions
            /// into widths for this page's margin width and builds the header row. Returns false
            /// when nothing is checked, which makes PrintPage end the job at once. Widths come from
            /// the first page's margins only.
            /// </summary>
            private bool Init(Rectangle _MarginsRect, Graphics graphics, Font font)
            {
                PrintItems = null;
                fColumnsWidth = null;

                PrintItems = CheckedItems;
                if (0 < PrintItems.Count)
                {
                    fColumnsWidth = new float[] {
                        _MarginsRect.Width * fColumnsPersent[0], _MarginsRect.Width * fColumnsPersent[1],
                        _MarginsRect.Width * fColumnsPersent[2], _MarginsRect.Width * fColumnsPersent[3],
                        _MarginsRect.Width * fColumnsPersent[4], _MarginsRect.Width * fColumnsPersent[5],
                        _MarginsRect.Width * fColumnsPersent[6], _MarginsRect.Width * fColumnsPersent[7],
                        _MarginsRect.Width * fColumnsPersent[8] };

                    TitleRow = GetTitleRow(graphics, font);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Nine header cells in the same order as the data cells of GetPrintRow; both index
            /// fColumnsWidth 0–8, so adding a column means changing fColumnsPersent, this method
            /// and GetPrintRow together.
            /// </summary>
            private Row GetTitleRow(Graphics graphics, Font font)
            {
                Row row = new Row();
                row.Add(new Cell(fColumnsWidth[0], Resources.g_strType, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[1], Resources.g_strSubType, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[2], Resources.g_strSubject, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[3], Resources.g_strStartTime, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[4], Resources.g_strEndTime, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[5], Resources.g_strDescription, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[6], Resources.g_strRecurrencePattern, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[7], Resources.g_strPriority, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[8], Resources.g_strStatus, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                return row;
            }

            /// <summary>
            /// Builds one table row for an appointment, or returns null when the appointment or
            /// graphics is null or the Tag is not EventDataInfo. Type, subtype, priority and status
            /// come from the EventDataInfo; times are formatted by DTFormat; the recurrence cell is
            /// the text from GetRecurrenceInfoText, or empty when there is no pattern.
            /// </summary>
            private Row GetPrintRow(ScheduleAppointment app, Graphics graphics, Font font)
            {
                if ((null == app) || (null == graphics))
                    return null;

                var eData = app.Tag as EventDataInfo;
                if (null == eData)
                    return null;

                var row = new Row();
                row.Add(new Cell(fColumnsWidth[0], eData.LocType, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[1], eData.LocSubType, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[2], app.Text, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));

                row.Add(new Cell(fColumnsWidth[3], DTFormat.DTToString(app.StartTime), ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[4], DTFormat.DTToString(app.EndTime), ExtendedPrint.ExPrint.CaptionFormat, graphics, font));

                row.Add(new Cell(fColumnsWidth[5], app.Description, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));

                var recurrencePatern = app.RecurrencePattern;
                row.Add(new Cell(fColumnsWidth[6], (null != recurrencePatern) ?
                                   GetRecurrenceInfoText(recurrencePatern) : String.Empty
                                   , ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[7], eData.LocPriority, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                row.Add(new Cell(fColumnsWidth[8], eData.LocStatus, ExtendedPrint.ExPrint.CaptionFormat, graphics, font));
                return row;
            }

            /// <summary>
            /// Appointments of the grid rows whose wrapper is checked, in row order; an empty list
            /// when the grid or its rows are null. Rows whose DataRow is not a wrapper are skipped
            /// by the as-cast. Printing and Excel export both read this.
            /// </summary>
            private IList<ScheduleAppointment> CheckedItems
            {
                get
                {
                    if ((null == _DataGrid) || (null == _DataGrid.GetDataRows()))
                        return new List<ScheduleAppointment>();

                    return _DataGrid.GetDataRows().Aggregate(new List<ScheduleAppointment>(),
                        (seed, row) => {
                            var agr = row.DataRow as Aggregated<ScheduleAppointment>;
                            if (null != agr && agr.IsChecked)
                            {
                                seed.Add(agr.Item);
                            }
                            return seed;
                        });
                }
            }

            /// <summary>
            /// Appointments under the grid's selected items; computed again on every read, and
            /// empty when the grid or its selection is null.
            /// </summary>
            private IList<ScheduleAppointment> SelectedItems
            {
                get
                {
                    if ((null == _DataGrid) || (null == _DataGrid.SelectedItems))
                        return new List<ScheduleAppointment>();

                    return _DataGrid.SelectedItems.Cast<GridEXSelectedItem>()
                        .Aggregate(new List<ScheduleAppointment>(),
                        (seed, row) =>
                        {
                            var agr = row.GetRow().DataRow as Aggregated<ScheduleAppointment>;
                            if (null != agr)
                            {
                                seed.Add(agr.Item);
                            }
                            return seed;
                        });
                }
            }
        #endregion

        #region Serialization
            /// <summary>
            /// Fills the output lists for saving. It returns false with empty lists when the grid
            /// has no rows collection. In read-only, forensic or inaccessible mode only the checked
            /// indexes are collected and cnvItems stays an empty list; otherwise every row's
            /// appointment is converted through ConvertOut, and the Index of each checked row is
            /// recorded.
            /// </summary>
            protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
            {
                chkItems = new List<int>();
                typeChk = TypeChecked.UncheckAll;

                cnvItems = new List<EventParseInfo>();
                if ((null == _DataGrid) || (null == _DataGrid.GetDataRows()))
                    return false;

                if ((PackIsReadOnly) || (ForensicMode) || (!PageAccessible))
                {
                    CheckSerialize(out chkItems);
                }
                else
                {
                    // Appointments are collected in grid row order before conversion, and the
                    // recorded Index values are the 1-based numbers kept by deserialization and
                    // UpdateIdx.
                    var tmp = new List<ScheduleAppointment>();
                    foreach (var dataRow in _DataGrid.GetDataRows())
                    {
                        var agregatedData = (Aggregated<ScheduleAppointment>)dataRow.DataRow;
                        tmp.Add(agregatedData.Item);
                        if (agregatedData.IsChecked)
                        {
                            chkItems.Add(agregatedData.Index);
                        }
                    }

                    cnvItems = ConvertOut.Convert(tmp) as IList;
                }

                // CheckAll when every row is checked, UncheckAll when none is, and CheckGiven
                // otherwise. For example, 5 rows with 2 checked gives CheckGiven.
                typeChk = ((Count == chkItems.Count) ? TypeChecked.CheckAll :
                   ((0 == chkItems.Count) ? TypeChecked.UncheckAll : TypeChecked.CheckGiven));

                return true;
            }

            /// <summary>
            /// Collects the 1-based Index of every checked row; every DataRow is cast straight to
            /// the wrapper type.
            /// </summary>
            private void CheckSerialize(out IList<int> chkItems)
            {
                chkItems = _DataGrid.GetDataRows().Aggregate(new List<int>(), 
                    (seed, item) => {
                        var agregatedData = (Aggregated<ScheduleAppointment>)item.DataRow;
                        if (agregatedData.IsChecked)
                        {
                            seed.Add(agregatedData.Index);
                        }
                        return seed;
                    });
            }
        #endregion

        /// <summary>
        /// Switching the view shows one panel and hides the other, sets the toolbar view check
        /// marks, and shows the navigation toolbar only for the schedule. The context menu's check
        /// marks are set by SetView, not here. Setting the current value does nothing.
        /// </summary>
        private CalendarViewType CurrentView
        {
            get
            {
                return m_CurrentView;
            }
            set
            {
                if (m_CurrentView == value)
                    return;

                EventsViewPanel.Visible = (CalendarViewType.Schedule != value);
                toolbarEventsView.Checked = (CalendarViewType.Schedule != value);

                ScheduleViewPanel.Visible = (CalendarViewType.Schedule == value);
                toolbarScheduleView.Checked = (CalendarViewType.Schedule == value);

                m_CalendarToolbar.Visible = (CalendarViewType.Schedule == value);

                // Stored before the refresh below, because DataGrid_SelectionChanged branches on
                // CurrentView and must see the new view.
                m_CurrentView = value;

                DataGrid_SelectionChanged(null, EventArgs.Empty);
            }
        }

        #region Ctor
            /// <summary>
            /// InitializeComponent must run first, since InitControl configures JSchedule and the
            /// CurrentView setter touches the panels and toolbar items it creates.
            /// </summary>
            public CalendarPage()
                : base(ContentManager.Configuration.GlobalTypes.eType.Calendar)
            {
                InitializeComponent();
                InitControl();

                // The saved uint setting is cast straight to the enum; SaveSettings writes it back
                // from CurrentView.
                CurrentView = (CalendarViewType)ContentManager.Configuration.Properties.Settings.Default.CalendarViewMode;
            }
        #endregion
            
        #region Event handlers
            // events grid
            private void DataGrid_SelectionChanged(object sender, EventArgs e)
            {
                // Shared refresh of copy, delete and print states, hooked to the grid and also
                // called directly with null arguments, which it ignores. In the schedule view
                // delete follows the schedule's selection and the read-only flag, copy is always
                // off, and print follows whether the schedule has any appointments. In the events
                // view delete needs a selection and a writable pack, while copy needs only a
                // selection.
                switch (CurrentView)
                {
                    case CalendarViewType.Schedule:
                        menuCopy.Enabled = btnCopy.Enabled = menuDeleteApp.Enabled = btnDeleteApp.Enabled =
                        ((0 < JSchedule.SelectedAppointments.Count) && (!PackIsReadOnly));
                        btnCopy.Enabled = menuCopy.Enabled = false; // no copy in schedule

                        menuPrint.Enabled = menuPrintPreview.Enabled = (0 < JSchedule.Appointments.Count);
                        break;
                    case CalendarViewType.Events:
                        menuCopy.Enabled = btnCopy.Enabled = menuDeleteApp.Enabled = btnDeleteApp.Enabled =
                        ((0 < CountSelected) && (!PackIsReadOnly));
                        btnCopy.Enabled = menuCopy.Enabled = (0 < CountSelected);
                        break;
                }
            }

            private void DataGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
            {
                // Print and export follow the checked rows. Callers run this before
                // DataGrid_SelectionChanged, so in the schedule view the print state ends up set
                // by that method from the schedule's appointment count.
                menuPrint.Enabled = menuPrintPreview.Enabled = (0 < CountChecked);
                menuExportExcel.Enabled = (0 < CountChecked) && ExcelInstalled;
            }

            /// <summary>
            /// Opens the editor for a new appointment starting now and lasting 30 minutes; started
            /// at 14:05 it runs to 14:35. The read-only state is applied to this command in
            /// InternalModifyToolStripItems rather than checked here.
            /// </summary>
            private void MenuNewApp_Click(object sender, EventArgs e)
            {
                ProcessAppointment(new ScheduleAppointment(System.DateTime.Now,
                System.DateTime.Now.Add(TimeSpan.FromMinutes(30.0))), false);
            }

            private void MenuDeleteApp_Click(object sender, EventArgs e)
            {
                DeleteSelected();
            }

            /// <summary>
            /// The schedule view prints the schedule control itself, while the events view prints
            /// the checked rows as a table; any failure is logged and shown to the user.
            /// </summary>
            private void MenuPrint_Click(object sender, EventArgs e)
            {
                try
                {
                    if (CalendarViewType.Schedule == CurrentView)
                        SchedulePrintJanus.Print();
                    else
                        Print();
                }
                catch (Exception ex)
                {
                    EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                    MessageBox.Show(string.Format("{0}: {1}",
                        Resources.g_strErrorWhilePrinting, ex.Message), ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            private void MenuPrintPreview_Click(object sender, EventArgs e)
            {
                PrintPreviewDialog printPreview = null;
                try
                {
                    // The schedule view previews through its own dialog, disposed in finally; the
                    // events view previews through ExtPrint.
                    if (CalendarViewType.Schedule == CurrentView)
                    {
                        printPreview = new PrintPreviewDialog();
                        printPreview.Document = SchedulePrintJanus;
                        printPreview.UseAntiAlias = true;
                        printPreview.ShowDialog();
                    }
                    else
                        PrintPreview();
                }
                catch (Exception ex)
                {
                    EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                    MessageBox.Show(string.Format("{0} \n{1}: {2}",
                        Resources.g_strFailedToGeneratePrintPreview, Resources.g_strError, ex.Message), ContentManager.Configuration.AppConfig.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (null != printPreview)
                    {
                        printPreview.Dispose();
                        printPreview = null;
                    }
                }
            }

            private void MenuExportExcel_Click(object sender, EventArgs e)
            {
                ExportImportExcel(true);
            }

            private void CalendarToolbar_Click(object sender, ToolBarButtonClickEventArgs e)
            {
                // Buttons are told apart by the Name strings set in InitializeComponent, so
                // renaming a button stops it working here. Changing View raises ViewChanged, and
                // ScheduleView_Changed then updates which toggle is pushed.
                if ("btnPrev" == e.Button.Name)
                {
                    JSchedule.MovePrevious();
                }
                else if ("btnNext" == e.Button.Name)
                {
                    JSchedule.MoveNext();
                }
                else if ("btnDay" == e.Button.Name)
                {
                    JSchedule.View = ScheduleView.Day;
                }
                else if ("btnWeek" == e.Button.Name)
                {
                    JSchedule.View = ScheduleView.Week;
                }
                else if ("btnWorkDays" == e.Button.Name)
                {
                    JSchedule.View = ScheduleView.WorkWeek;
                }
                else if ("btnMonth" == e.Button.Name)
                {
                    // The month view is given 5 weeks before it is switched on.
                    JSchedule.Weeks = 5;
                    JSchedule.View = ScheduleView.Month;
                }
            }

            private void CalendarKeyDown_Event(object sender, KeyEventArgs e)
            {
                // Delete on the grid or the schedule removes the current selection unless the pack
                // is read-only or in forensic mode.
                if ((Keys.Delete == e.KeyCode) && (!PackIsReadOnly) && (!ForensicMode))
                {
                    DeleteSelected();
                }
            }
            
            private void MenuViewDropDownItem_Click(object sender, ToolStripItemClickedEventArgs e)
            {
                // Both the toolbar drop-down and the context-menu View submenu end up here.
                SetView(e.ClickedItem);
            }

            private void ScheduleGrid_Click(object sender, EventArgs e)
            {
                // A click on the schedule can change its selected appointments, so copy and delete
                // states are refreshed; the null arguments are ignored by the handler.
                DataGrid_SelectionChanged(null, null);
            }

            private void ScheduleView_Changed(object sender, EventArgs e)
            {
                // All four toggles are released first, then only the one for the new view is
                // pushed; a view without a button here leaves all four released.
                btnDay.Pushed = btnWorkDays.Pushed = btnWeek.Pushed = btnMonth.Pushed = false;
                switch (JSchedule.View)
                {
                    case ScheduleView.Day:
                        btnDay.Pushed = true;
                        break;
                    case ScheduleView.WorkWeek:
                        btnWorkDays.Pushed = true;
                        break;
                    case ScheduleView.Week:
                        btnWeek.Pushed = true;
                        break;
                    case ScheduleView.Month:
                        btnMonth.Pushed = true;
                        break;
                }
                DataGrid_CellValueChanged(_DataGrid, null);
            }

            // common processing
            private void Schedule_AppDoubleClick(object sender, AppointmentEventArgs e)
            {
                // Schedule double-clicks on an appointment take the same path as grid
                // double-clicks, through ProcessApp.
                if (null == e)
                    return;

                if (null != e.Appointment)
                {
                    ProcessApp(e.Appointment);
                }
            }

            private void Schedule_DoubleClick(object sender, EventArgs e)
            {
                // Double-clicking empty schedule space creates an appointment, so it is blocked in
                // read-only and forensic modes.
                if ((PackIsReadOnly) || (ForensicMode))
                    return;
              
                // Combines the date and time under the pointer; a double-click on a day's 09:30
                // slot opens a new appointment from 09:30 to 10:00 that day.
                DateTime slot = JSchedule.GetDateAt().Date.Add(JSchedule.GetTimeAt());
                ProcessAppointment(new ScheduleAppointment(slot,
                    slot.Add(TimeSpan.FromMinutes(30.0))), false);
            }
            
            private void DataGrid_KeyUp(object sender, KeyEventArgs e)
            {
                // Ctrl+C copies the selected rows; Ctrl+A selects all rows with SelectionChanged
                // unhooked, so the handler runs once afterwards instead of during the selection
                // change.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.C:
                            MenuCopy_Click(sender, EventArgs.Empty);
                            e.Handled = true;
                            break;
                        case Keys.A:
                            _DataGrid.SelectionChanged -= new System.EventHandler(this.DataGrid_SelectionChanged);
                            _DataGrid.SelectAllRows();
                            _DataGrid.SelectionChanged += new System.EventHandler(this.DataGrid_SelectionChanged);
                            DataGrid_SelectionChanged(_DataGrid, EventArgs.Empty);
                            e.Handled = true;
                            break;
                    }
                }
            }

            private void MenuCopy_Click(object sender, EventArgs e)
            {
                // Copying works from the grid selection in either view's handler, though
                // DataGrid_SelectionChanged disables it in the schedule view.
                PlaceEntryInClipboard();
            }

            /// <summary>
            /// Opens the editor for the appointment behind a grid row; since the current view is
            /// then Events, ProcessApp skips the series dialog for recurring appointments.
            /// </summary>
            private void DataGrid_RowDoubleClick(object sender, RowActionEventArgs e)
            {
                if (null == e)
                    return;

                var aggApp = e.Row.DataRow as Aggregated<ScheduleAppointment>;
                if (null == aggApp)
                    return;

                if (null != aggApp.Item)
                {
                    ProcessApp(aggApp.Item);
                }
            }

            /// <summary>
            /// Replaces the page contents with loaded items. Existing appointments are cleared from
            /// both views first, and errors during clearing are ignored. Each converted appointment
            /// is wrapped with Index 1, 2, 3… and added to the schedule in the same pass, then the
            /// grid is bound to the list. Null or empty items leave both views empty.
            /// </summary>
            protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
            {
                if (0 < Count)
                {
                    // clear schedule Appointments
                    try
                    {
                        JSchedule.Appointments.Clear();
                        _DataGrid.SetDataBinding(null, string.Empty);
                    }
                    catch {}
                }

                // add new items
                if ((null != items) && (0 < items.Count))
                {
                    int index = 1;
                    _DataGrid.SetDataBinding(ConvertIn.Convert(items)
                        .Aggregate(new BindingList<Aggregated<ScheduleAppointment>>(),
                        (seed, item) => {
                            // CheckAll checks every row, UncheckAll none, and any other value
                            // checks rows whose Index is in chkItems; with items 1–5 and chkItems
                            // {2, 4} only rows 2 and 4 are checked. chkItems is read only in that
                            // last case.
                            seed.Add(new Aggregated<ScheduleAppointment>
                            {
                                Item = item,
                                IsChecked = ((TypeChecked.CheckAll == typeChk) || 
                                    ((TypeChecked.UncheckAll != typeChk) && chkItems.Contains(index))),
                                Index = index++
                            });
                            JSchedule.Appointments.Add(item);
                            return seed;
                        }), string.Empty);

                    InitGrid();
                }
            }

            /// <summary>
            /// Builds the grid columns once, only while the grid has no root table.
            /// RetrieveStructure creates the table, its generated columns are dropped, and explicit
            /// columns are added, bound by member paths into the wrapper and the EventDataInfo in
            /// Item.Tag. Row formatting is unhooked during the build and hooked again at its end.
            /// </summary>
            private void InitGrid()
            {
                if (null == _DataGrid.RootTable)
                {
                    _DataGrid.FormattingRow -= new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);
                    _DataGrid.RetrieveStructure();
                    _DataGrid.RootTable.Columns.Clear();
                    _DataGrid.RootTable.AllowEdit = InheritableBoolean.True;

                    // checkbox
                    var gridEXColumn = _DataGrid.RootTable.Columns.Add("IsChecked",
                        Janus.Windows.GridEX.ColumnType.CheckBox, Janus.Windows.GridEX.EditType.CheckBox);
                    // Bound to the wrapper's IsChecked, the flag read by printing, Excel export
                    // and serialization.
                    gridEXColumn.Width = 30;
                    gridEXColumn.Caption = string.Empty;
                    gridEXColumn.AllowSize = false;
                    gridEXColumn.Selectable = true;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.NoEdit;

                    // index
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Index",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    // Shows the 1-based Index kept by deserialization and UpdateIdx; it is not
                    // editable.
                    gridEXColumn.Width = 45;
                    gridEXColumn.Caption = Resources.g_strIndex;

                    // Type
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.Tag.LocType",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.Caption = Resources.g_strType;

                    // SubType
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.Tag.LocSubType",
                        Janus.Windows.GridEX.ColumnType.Image, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.Caption = Resources.g_strSubType;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;

                    // Subject
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.Text",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.MaxLines = 3;
                    gridEXColumn.WordWrap = true;
                    gridEXColumn.Caption = Resources.g_strSubject;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;

                    // StartTime
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.StartTime",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.Caption = Resources.g_strStartTime;
                    gridEXColumn.FormatMode = Janus.Windows.GridEX.FormatMode.UseIFormattable;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;
                    // Start and end times are formatted with the configured short date and short
                    // time pattern.
                    gridEXColumn.FormatString = ContentManager.Configuration.DateTimePattern.ShortDateShortTimePattern;

                    // EndTime
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.EndTime",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.Caption = Resources.g_strEndTime;
                    gridEXColumn.FormatMode = Janus.Windows.GridEX.FormatMode.UseIFormattable;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;
                    gridEXColumn.FormatString = ContentManager.Configuration.DateTimePattern.ShortDateShortTimePattern;

                    // Description
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.Description",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.MaxLines = 3;
                    gridEXColumn.WordWrap = true;
                    gridEXColumn.Caption = Resources.g_strDescription;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;

                    // Recurrence
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.RecurrencePattern",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.MaxLines = 3;
                    gridEXColumn.WordWrap = true;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;
                    gridEXColumn.Caption = Resources.g_strRecurrencePattern;

                    // Priority
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.Tag.LocPriority",
                        Janus.Windows.GridEX.ColumnType.Text);
                    gridEXColumn.EditType = Janus.Windows.GridEX.EditType.NoEdit;
                    gridEXColumn.Caption = Resources.g_strPriority;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;

                    // Status
                    gridEXColumn = _DataGrid.RootTable.Columns.Add("Item.Tag.LocStatus",
                        Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
                    gridEXColumn.Caption = Resources.g_strStatus;
                    gridEXColumn.FilterEditType = Janus.Windows.GridEX.FilterEditType.Auto;
                    _DataGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);
                }
        }

            /// <summary>
            /// Per-row display fixes: the subtype cell gets its image index from
            /// EventTypeDescr.EventTypesDescrDict, or -1 when the subtype is not listed, and the
            /// recurrence cell gets the readable summary text. Rows without a wrapper or without an
            /// EventDataInfo tag are left as they are.
            /// </summary>
            private void DataGrid_FormattingRow(object sender, RowLoadEventArgs e)
            {
                if (null == e)
                    return;

                var aggApp = e.Row.DataRow as Aggregated<ScheduleAppointment>;
                if (null == aggApp)
                    return;

                var eData = aggApp.Item.Tag as EventDataInfo;
                if (null == eData)
                    return;

                EventTypeDescr evType;
                e.Row.Cells["Item.Tag.LocSubType"].ImageIndex = EventTypeDescr.EventTypesDescrDict.TryGetValue(
                    eData.SubType, out evType) ? evType.ImageIndex : -1;

                var rPattern = aggApp.Item.RecurrencePattern;
                if (null != rPattern)
                {
                    e.Row.Cells["Item.RecurrencePattern"].Text = GetRecurrenceInfoText(rPattern);
                }
            }
        #endregion

        /// <summary>
        /// These two overrides give the base class this page's own toolbar and context menu.
        /// </summary>
        protected override ToolStrip DefaultToolBar { get { return m_DefaultToolBar; } }
        protected override ContextMenuStrip DefaultMenu { get { return m_DefaultMenu; } }

        /// <summary>
        /// Tells the base class that the new and delete toolbar buttons are editing items.
        /// </summary>
        protected override bool IsEditToolBarItem(ToolStripItem item)
        {
            if ((ReferenceEquals(item, btnNewApp)) || (ReferenceEquals(item, btnDeleteApp)))
                return true;
            return false;
        }

        /// <summary>
        /// Marks the new, edit and delete menu items, and the separator after them, as editing
        /// items for the base class.
        /// </summary>
        protected override bool IsEditMenuItem(ToolStripItem item)
        {
            if ((ReferenceEquals(item, menuEditApp)) || (ReferenceEquals(item, menuNewApp)) || 
                (ReferenceEquals(item, menuDeleteApp)) || (ReferenceEquals(item, m_ToolStripSeparator1)))
                return true;
            return false;
        }

        /// <summary>
        /// Applies the read-only state to the commands and the schedule; skipped while
        /// deserializing. After refreshing the selection and check states, adding, deleting,
        /// resizing and dragging in the schedule and the new-appointment commands are allowed only
        /// when the pack is neither read-only nor in forensic mode.
        /// </summary>
        protected override void InternalModifyToolStripItems()
        {
            if (Deserializing)
                return;

            bool isReadOnly = (PackIsReadOnly) || (ForensicMode);

            DataGrid_CellValueChanged(_DataGrid, null);
            DataGrid_SelectionChanged(_DataGrid, null);

            JSchedule.AllowDelete = JSchedule.AllowDayResize = JSchedule.AllowDragInNonWorkingTime =
                menuNewApp.Enabled = btnNewApp.Enabled = !isReadOnly;
            JSchedule.AllowAppointmentDrag = isReadOnly ? AllowAppointmentDrag.None : AllowAppointmentDrag.All;
        }

        /// <summary>
        /// Exports only for ExportAll with at least one checked row: the sheet takes the page's
        /// localized name and the checked appointments are written by ExcelExport. Any other case
        /// returns false.
        /// </summary>
        public override bool InternalExportExcel(Microsoft.Office.Interop.Excel.Worksheet worksheet, ExportType exType)
        {
            if (null == worksheet)
                return false;

            IList<ScheduleAppointment> items = CheckedItems;
            if ((0 < items.Count) && (ExportType.ExportAll == exType))
            {
                worksheet.Name = LocalizedName;
                return ExcelExport.PageExportAll(worksheet, items);
            }
            return false;
        }

        #region Private methods
            /// <summary>
            /// Limits both date controls to the configured range, builds the work week from the
            /// culture, and picks 12- or 24-hour time display.
            /// </summary>
            private void InitControl()
            {
                JSchedule.Date = DateTime.Now;
                JSchedule.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
                JSchedule.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;

                DatesJanusCalendar.MaxDate = ContentManager.Configuration.DateTimePattern.MaxDate;
                DatesJanusCalendar.MinDate = ContentManager.Configuration.DateTimePattern.MinDate;

                DayOfWeek firstDayOfWeek = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

                // Sets five consecutive day bits starting at the culture's first day of week, each
                // bit being 2 to the power of (day number mod 7); with FirstDayOfWeek = 1 the bits
                // are 2, 4, 8, 16 and 32, together 62.
                JSchedule.WorkWeek = (ScheduleDayOfWeek)Math.Pow(2.0, (int)firstDayOfWeek % 7);
                for (int i = 1;  i < 5; i++)
                {
                    JSchedule.WorkWeek |= (ScheduleDayOfWeek)Math.Pow(2.0, (((int)firstDayOfWeek + i) % 7));
                }

                // 12-hour display is chosen when the configured long time pattern contains "tt",
                // the .NET AM/PM designator.
                JSchedule.TimeFormat = ((-1 != ContentManager.Configuration.DateTimePattern.LongTimePattern.IndexOf("tt"))
                    ? TimeFormat.Time12 : TimeFormat.Time24);
            }

           /// <summary>
           /// Copies the selected grid rows' appointments to the clipboard only when there is at
           /// least one; SelectedItems is read again for the export.
           /// </summary>
           private void PlaceEntryInClipboard()
            {
                var lstItems = SelectedItems;
                if (0 < lstItems.Count)
                {
                    ClipboardCopy.ClipboardExport(SelectedItems);
                }
            }

            /// <summary>
            /// Lists the localized names of the set day flags in Monday-to-Sunday order, each
            /// followed by ", ", then trims the trailing comma and space; Monday with Friday gives
            /// "Monday, Friday", and no flags gives an empty string.
            /// </summary>
            public static string GetDayOfWeekText(ScheduleDayOfWeek daysOfWeek)
            {
                string result = string.Empty;
                if ((daysOfWeek & ScheduleDayOfWeek.Monday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strMonday);
                }
                if ((daysOfWeek & ScheduleDayOfWeek.Tuesday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strTuesday);
                }
                if ((daysOfWeek & ScheduleDayOfWeek.Wednesday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strWednesday);
                }
                if ((daysOfWeek & ScheduleDayOfWeek.Thursday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strThursday);
                }
                if ((daysOfWeek & ScheduleDayOfWeek.Friday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strFriday);
                }
                if ((daysOfWeek & ScheduleDayOfWeek.Saturday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strSaturday);
                }
                if ((daysOfWeek & ScheduleDayOfWeek.Sunday) != 0)
                {
                    result += string.Format("{0}, ", Resources.g_strSunday);
                }

                return result.Trim(new char[] { ',', ' ' });
            }

            /// <summary>
            /// First to Fourth map to their own words; every other value gives the word for last.
            /// </summary>
            public static string GetOccurrenceInMonth(OccurrenceInMonth occInMonth)
            {
                switch (occInMonth)
                {
                    case OccurrenceInMonth.First:
                        return Resources.g_strFirst;
                    case OccurrenceInMonth.Second:
                        return Resources.g_strSecond;
                    case OccurrenceInMonth.Third:
                        return Resources.g_strThird;
                    case OccurrenceInMonth.Fourth:
                        return Resources.g_strFourth;
                    default:
                        return Resources.g_strLast;
                }
            }

             /// <summary>
             /// Builds a readable summary of a recurrence: the "occurs every" phrase, a part for
             /// the recurrence type, the effective start date, an end date for date-ended patterns,
             /// and the from/to times. For a weekly pattern with Interval 2 it reads roughly
             /// "occurs every 2 weeks on Monday, Wednesday effective …"; with Interval 1 the number
             /// is left out. A type not handled below adds nothing before the effective date.
             /// </summary>
             public static string GetRecurrenceInfoText(RecurrencePattern reccPattern)
            {
                string info = String.Format("{0} ", Resources.g_strOccursEvery);

                switch (reccPattern.RecurrenceType)
                {
                    case RecurrenceType.Daily:
                        switch (reccPattern.DailyRecurrenceMode)
                        {
                            case DailyRecurrenceMode.Interval:
                                // Interval 1 uses the single-day word; any other interval prints
                                // the number with the plural, such as "3 days".
                                info += ((1 == reccPattern.Interval) ? Resources.g_strDay : reccPattern.Interval + " " + Resources.g_strDays);
                                break;
                            case DailyRecurrenceMode.Weekday:
                                info += Resources.g_strWeekday;
                                break;
                            case DailyRecurrenceMode.Weekend:
                                info += Resources.g_strWeekendDay;
                                break;
                        }
                        break;
                    case RecurrenceType.Weekly:
                        if (1 < reccPattern.Interval)
                        {
                            info += reccPattern.Interval + " " + Resources.g_strWeeksOn + " ";
                        }
                        info += GetDayOfWeekText(reccPattern.DayOfWeek);
                        break;
                    case RecurrenceType.Monthly:
                        if (1 < reccPattern.Interval)
                        {
                            info += Resources.g_strDay + " " + reccPattern.DayOfMonth + " " +
                                Resources.g_strOfEvery + " " + reccPattern.Interval + " " + Resources.g_strMonths;
                        }
                        else
                        {
                            info += Resources.g_strDay + " " + reccPattern.DayOfMonth + " " + Resources.g_strOfEveryMonth;
                        }
                        break;
                    case RecurrenceType.MonthNth:
                        info += GetOccurrenceInMonth(reccPattern.OccurrenceInMonth) + " ";
                        // A pattern that covers all days of the week is printed as the word for
                        // day rather than seven day names.
                        info += AllDaysOfWeek.All == reccPattern.DayOfWeek ? Resources.g_strDay : GetDayOfWeekText(reccPattern.DayOfWeek);
                        info += " ";
                        if (1 < reccPattern.Interval)
                        {
                            info += Resources.g_strOfEvery + " " + reccPattern.Interval + " " + Resources.g_strMonths;
                        }
                        else
                        {
                            info += Resources.g_strOfEveryMonth;
                        }
                        break;
                    case RecurrenceType.Yearly:
                    case RecurrenceType.YearNth:
                        if (RecurrenceType.Yearly == reccPattern.RecurrenceType)
                        {
                            // Yearly patterns give the month name from the current culture
                            // followed by the day number; YearNth gives an occurrence, a day and a
                            // month name.
                            info += DateTimeFormatInfo.CurrentInfo.GetMonthName(reccPattern.MonthOfYear) + " " +
                                reccPattern.DayOfMonth;
                        }
                        else
                        {
                            info += GetOccurrenceInMonth(reccPattern.OccurrenceInMonth) + " ";
                            info += AllDaysOfWeek.All == reccPattern.DayOfWeek ? Resources.g_strDay : GetDayOfWeekText(reccPattern.DayOfWeek);
                            info += " ";
                            info += Resources.g_strOf + " " + DateTimeFormatInfo.CurrentInfo.GetMonthName(reccPattern.MonthOfYear);
                        }
                        if (1 < reccPattern.Interval)
                        {
                            info += " ";
                            info += Resources.g_strOfEvery + " " + reccPattern.Interval + " " + Resources.g_strYear;
                        }
                        break;
                }

                info += " " + Resources.g_strEffective + " " + DTFormat.DToString(reccPattern.PatternStartDate);
                if (RecurrenceEndMode.EndByDate == reccPattern.RecurrenceEndMode)
                {
                    info += " " + Resources.g_strUntil + " " + DTFormat.DToString(reccPattern.PatternEndDate);
                }

                // Times of day are added to today only so they can be formatted with the
                // configured short time pattern.
                DateTime startTime = DateTime.Today.Add(reccPattern.StartTime);
                DateTime endTime = DateTime.Today.Add(reccPattern.EndTime);
                info += " " + Resources.g_strFrom + " " + startTime.ToString(ContentManager.Configuration.DateTimePattern.ShortTimePattern) + 
                    " " + Resources.g_strTo + " " + endTime.ToString(ContentManager.Configuration.DateTimePattern.ShortTimePattern);
                
                return info;
            }

            /// <summary>
            /// Marks the clicked view in both the toolbar drop-down and the context menu, then
            /// switches the view by parsing the clicked item's Tag. Tags are compared with == as
            /// objects, that is by reference, which matches because both menus use the same string
            /// literals and C# interns literals.
            /// </summary>
            private void SetView(ToolStripItem _ClickedItem)
            {
                foreach (ToolStripItem item in btnView.DropDownItems)
                {
                    ((ToolStripMenuItem)item).Checked = (_ClickedItem.Tag == item.Tag);
                }

                foreach (ToolStripItem item in menuView.DropDownItems)
                {
                    ((ToolStripMenuItem)item).Checked = (_ClickedItem.Tag == item.Tag);
                }
                CurrentView = (CalendarViewType)int.Parse((string)_ClickedItem.Tag);
            }

            /// <summary>
            /// Renumbers the rows 1..n after deletions: rows are ordered by their old Index and
            /// given consecutive numbers, so remaining indexes 1, 3, 4 become 1, 2, 3. Nothing
            /// happens when the page is empty.
            /// </summary>
            private void UpdateIdx()
            {
                if (0 < Count)
                {
                    var items = _DataGrid.GetDataRows().OrderBy(item => ((Aggregated<ScheduleAppointment>)item.DataRow).Index).ToList();
                    for (int i = 0; i < items.Count; i++)
                    {
                        ((Aggregated<ScheduleAppointment>)items[i].DataRow).Index = i + 1;
                    }
                    _DataGrid.Refresh();
                }
            }

            /// <summary>
            /// Stores the current view as a uint and saves the settings; the constructor reads it
            /// back to restore the view.
            /// </summary>
            protected override void SaveSettings()
            {
                ContentManager.Configuration.Properties.Settings.Default.CalendarViewMode = (uint)CurrentView;
                ContentManager.Configuration.Properties.Settings.Default.Save();
            }
        #endregion
    }
}
