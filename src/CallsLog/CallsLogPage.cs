/*
 * Shows a call log in a grid where each row wraps a call with a check flag and a one-based index,
 * and drives copying, finding, printing, CSV export and Excel export from that grid. Loading binds
 * the items to the grid and builds its columns on the first bind. Checked rows feed printing and
 * export, while selected rows feed copying. Printing runs through the print callbacks: begin-print
 * resets the page and table counters, the first page builds and measures one nested Table per call
 * type from the checked rows, and each later page resumes drawing where the previous one stopped.
 * Find walks the grid rows from the current selection onward and wraps around to the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using Parser;
using Parser.CallLog;
using Wpf.Other;

using Localization.Properties;

using ContentManager.Configuration;
using Utilities.Extensions;

namespace Pages.CallsLog
{
    /// <summary>
    /// Page for the call log; the base class is given the call-log type and a new find form at
    /// construction.
    /// </summary>
    public class CallsLogPage : Data.DataPage
    {
        #region Table subclass

        /// <summary>
        /// Lays out and draws one printed table of calls, either for a single call type or as a
        /// chronological listing with an extra leading type column. MeasureTable must run before
        /// PrintTable, because printing reads the measured column widths, table width and header
        /// height. The object keeps its own position in the list, so PrintTable can be called again
        /// on a new page and continues with the next row not yet drawn.
        /// </summary>
        private class Table
        {
            /// <summary>
            /// Padding around cell text on each side, gap between the caption and the header row,
            /// and the vertical gap between consecutive tables, all in the units of the Graphics in
            /// use.
            /// </summary>
            public static int iCellHorizontalSpacing = 2;
            public static int iCellVerticalSpacing = 2;
            public static int iTableCaptionSpacing = 3;
            public static int iInterTableSpacing = 15;

            private IList<CallDataInfo> CallDetailsList;
            /// <summary>
            /// Index of the next row to print; -1 means the caption and header have not been drawn
            /// yet, which is how PrintTable tells a starting table from a resumed one.
            /// </summary>
            private int iCurrEntry = -1;
            private CallType eCallType;
            private SizeF CaptionSizeF;
            /// <summary>
            /// Per-column sizes that start as the header text size; MeasureTable widens each one to
            /// the widest cell in that column.
            /// </summary>
            private SizeF[] ColumnArraySizeF;

            /// <summary>
            /// fTableHeaderHeight is the header row height with padding; fTableHeight totals the
            /// caption, header and rows but is only written while measuring; fTableWidth is used to
            /// center the table and its rules within the margins.
            /// </summary>
            private float fTableHeaderHeight;
            private float fTableHeight;
            private float fTableWidth;

            /// <summary>
            /// When true, the first column holds the call type and the call columns shift right by
            /// one.
            /// </summary>
            private bool bChronolTable;

            private string strTableCaption;
            private string[] strTableColumnsArray;
            private CallsLogPage Owner;

            /// <summary>
            /// Chooses the caption and column names: a chronological table gets a type column
            /// placed before the parser's log column names, otherwise the caption is the name of
            /// the given call type, looked up by its integer value, and the parser's column array
            /// is used as is.
            /// </summary>
            public Table(CallType _CallType, IList<CallDataInfo> items, CallsLogPage _Owner, bool _bChronoTable)
            {
                this.CallDetailsList = items;
                this.Owner = _Owner;

                this.eCallType = _CallType;
                this.bChronolTable = _bChronoTable;

                if (_bChronoTable)
                {
                    this.strTableCaption = Resources.g_strChronologicalListing;

                    // One extra slot for the type column; for example four log columns give five
                    // columns here.
                    this.strTableColumnsArray = new string[ReadParser.LogColumnsNames.Length + 1];
                    this.strTableColumnsArray[0] = Resources.g_strType;

                    for (int i = 0; i < ReadParser.LogColumnsNames.Length; ++i)
                        this.strTableColumnsArray[i + 1] = ReadParser.LogColumnsNames[i];
                }
                else
                {
                    this.strTableCaption = ReadParser.CallTypeNames[((int)_CallType)];

                    // This assigns the parser's array itself, so writing into strTableColumnsArray
                    // would change the parser's names too.
                    this.strTableColumnsArray = ReadParser.LogColumnsNames;
                }
            }

            /// <summary>
            /// Returns the tallest height in the array, or zero for an empty array; rows are sized
            /// to their tallest cell with it.
            /// </summary>
            private float MaxHeight(SizeF[] _SizeFArr)
            {
                float fMaxHeight = 0.0f;

                foreach (SizeF _SizeF in _SizeFArr)
                {
                    if (_SizeF.Height > fMaxHeight)
                        fMaxHeight = _SizeF.Height;
                }

                return fMaxHeight;
            }

            /// <summary>
            /// Measures the caption, header and every call row with the print fonts so the table is
            /// sized before anything is drawn. Each column width becomes the widest of its header
            /// and its cells. The row width is the sum of those widths plus padding on both sides,
            /// and the table width is the larger of that sum and the caption width. Null calls are
            /// skipped.
            /// </summary>
            public void MeasureTable(Graphics graphics)
            {
                this.CaptionSizeF = graphics.MeasureString(this.strTableCaption, ExtendedPrint.ExPrint.CaptionFont);
                this.ColumnArraySizeF = new SizeF[this.strTableColumnsArray.Length];

                float fRowWidthSum = 0.0f;

                // Height starts with the caption plus its spacing; the header and then each row
                // add their tallest cell plus padding above and below.
                this.fTableHeight = this.CaptionSizeF.Height + iTableCaptionSpacing;

                for (int i = 0; i < this.strTableColumnsArray.Length; ++i)
                    this.ColumnArraySizeF[i] = graphics.MeasureString(this.strTableColumnsArray[i], ExtendedPrint.ExPrint.CaptionFont);

                this.fTableHeight += this.MaxHeight(this.ColumnArraySizeF) + (iCellVerticalSpacing * 2);

                for (int iSingleCall = 0; iSingleCall < this.CallDetailsList.Count; ++iSingleCall)
                {
                    CallDataInfo call = this.CallDetailsList[iSingleCall];

                    if (call == null) continue;

                    // The four call values (name, number, date and time, duration) fill slots k to
                    // k + 3, and in a chronological table slot 0 takes the type with k at 1, so
                    // the column array needs at least k + 4 entries or these writes go out of
                    // range.
                    SizeF[] CallSizeFArr = new SizeF[this.strTableColumnsArray.Length];
                    int k = 0;

                    if (this.bChronolTable)
                        CallSizeFArr[0] = graphics.MeasureString(call.Type.ToString(), ExtendedPrint.ExPrint.TextFont);

                    k = this.bChronolTable ? 1 : 0;

                    CallSizeFArr[k] = graphics.MeasureString(call.Name, ExtendedPrint.ExPrint.TextFont);
                    CallSizeFArr[(k + 1)] = graphics.MeasureString(call.Number, ExtendedPrint.ExPrint.TextFont);
                    CallSizeFArr[(k + 2)] = graphics.MeasureString(call.DateTime.ToString(), ExtendedPrint.ExPrint.TextFont);
                    CallSizeFArr[(k + 3)] = graphics.MeasureString(call.Duration.ToString(), ExtendedPrint.ExPrint.TextFont);

                    this.fTableHeight += this.MaxHeight(CallSizeFArr) + (iCellVerticalSpacing * 2);

                    // Widen each column to fit this row's cell.
                    for (int j = 0; j < this.ColumnArraySizeF.Length; ++j)
                    {
                        if (CallSizeFArr[j].Width > this.ColumnArraySizeF[j].Width)
                            this.ColumnArraySizeF[j].Width = CallSizeFArr[j].Width;
                    }
                }

                // The duration column is left out of a missed-call table, the same rule PrintRow
                // uses when drawing, while every other table counts all columns. Example: widths
                // 60, 40, 80 and 30 with padding 2 per side give 64 + 44 + 84 + 34 = 226, or 192
                // if the 30-wide column is the duration column of a missed-call table.
                for (int i = 0; i < this.ColumnArraySizeF.Length; ++i)
                {
                    if (this.bChronolTable
                    || this.eCallType != CallType.MissedCall
                    || this.strTableColumnsArray[i] != Resources.g_strDuration)
                        fRowWidthSum += this.ColumnArraySizeF[i].Width + (iCellHorizontalSpacing * 2);
                }

                if (fRowWidthSum > this.CaptionSizeF.Width)
                    this.fTableWidth = fRowWidthSum;
                else
                    this.fTableWidth = this.CaptionSizeF.Width;

                // The column heights are still those of the header text, since only the widths
                // were widened, so this is the header height plus top and bottom padding.
                this.fTableHeaderHeight = this.MaxHeight(this.ColumnArraySizeF) + (iCellVerticalSpacing * 2);
            }

            /// <summary>
            /// Draws one row centered in the margins: a top rule, a left border, then each shown
            /// value followed by a vertical divider at its column's right edge, then a bottom rule.
            /// The left edge is Left + (Width - fTableWidth) / 2; for example margins at 100 with
            /// width 600 and a 400-wide table put the left edge at 200 and the right end of the
            /// rules at 600. On return _fY sits on the bottom rule, where the next row starts.
            /// </summary>
            private void PrintRow(Graphics graphics, Rectangle _MarginsRect, ref float _fY, Font font, string[] _ValuesArr, float _fHeight)
            {
                graphics.DrawLine(ExtendedPrint.ExPrint.LinePen,
                    (_MarginsRect.Left + (_MarginsRect.Width - this.fTableWidth) / 2.0f), _fY,
                    (_MarginsRect.Left + (_MarginsRect.Width + this.fTableWidth) / 2.0f), _fY);

                graphics.DrawLine(ExtendedPrint.ExPrint.LinePen,
                    (_MarginsRect.Left + (_MarginsRect.Width - this.fTableWidth) / 2.0f), _fY,
                    (_MarginsRect.Left + (_MarginsRect.Width - this.fTableWidth) / 2.0f), _fY + _fHeight
                        + (iCellVerticalSpacing * 2));

                float fX = (_MarginsRect.Left + (_MarginsRect.Width - this.fTableWidth) / 2.0f + iCellHorizontalSpacing);
                // Text starts one padding below the top rule.
                _fY += iCellVerticalSpacing;

                for (int i = 0; i < _ValuesArr.Length; ++i)
                {
                    // Same missed-call duration rule as in MeasureTable, so the drawn columns
                    // match the measured widths; i indexes both the values and the column names,
                    // so _ValuesArr must line up with strTableColumnsArray.
                    if (this.bChronolTable
                    || this.eCallType != CallType.MissedCall
                    || this.strTableColumnsArray[i] != Resources.g_strDuration)
                    {
                        graphics.DrawString(_ValuesArr[i], font, ExtendedPrint.ExPrint.TextBrush, fX, _fY);
                        // Steps past the column width plus the right padding to place the divider,
                        // then the next line adds the left padding of the next cell.
                        fX = fX + this.ColumnArraySizeF[i].Width + iCellHorizontalSpacing;

                        graphics.DrawLine(ExtendedPrint.ExPrint.LinePen, fX, _fY - iCellVerticalSpacing, fX, _fY + _fHeight + iCellVerticalSpacing);

                        fX = fX + iCellHorizontalSpacing;
                    }
                }

                // The row advances by the height passed in, the one its cell lines are drawn to.
                _fY = _fY + _fHeight + iCellVerticalSpacing;

                graphics.DrawLine(ExtendedPrint.ExPrint.LinePen,
                    (_MarginsRect.Left + (_MarginsRect.Width - this.fTableWidth) / 2.0f), _fY,
                    (_MarginsRect.Left + (_MarginsRect.Width + this.fTableWidth) / 2.0f), _fY);
            }

            /// <summary>
            /// Draws as much of the table as fits between _fY and the bottom margin, moving _fY
            /// down. Returns false when the page is full, leaving iCurrEntry at the first row not
            /// drawn so the next call on a fresh page continues there, and returns true once every
            /// row is drawn. The caption and header are drawn only on the first call and are not
            /// repeated on later pages.
            /// </summary>
            public bool PrintTable(Graphics graphics, Rectangle _MarginsRect, ref float _fY)
            {
                if (this.iCurrEntry == -1)
                {
                    // Caption and header must fit together with a small extra allowance; otherwise
                    // nothing is drawn and the whole table moves to the next page.
                    if (_fY + this.CaptionSizeF.Height + iTableCaptionSpacing + this.fTableHeaderHeight + 2 > _MarginsRect.Bottom)
                        return false;

                    graphics.DrawString(this.strTableCaption, ExtendedPrint.ExPrint.CaptionFont, ExtendedPrint.ExPrint.TextBrush,
                        (_MarginsRect.Left + (_MarginsRect.Width - this.CaptionSizeF.Width) / 2.0f), _fY);

                    _fY = _fY + this.CaptionSizeF.Height + iTableCaptionSpacing;

                    PrintRow(graphics, _MarginsRect, ref _fY, ExtendedPrint.ExPrint.CaptionFont, this.strTableColumnsArray, this.fTableHeaderHeight);

                    // Moves from -1 to 0, marking the header as drawn and pointing at the first
                    // call.
                    ++this.iCurrEntry;
                }

                while (this.iCurrEntry < CallDetailsList.Count)
                {
                    SizeF[] CallSizeFArr = new SizeF[this.strTableColumnsArray.Length];
                    string[] strValuesArr = new string[this.strTableColumnsArray.Length];
                    int j = 0;

                    if (this.bChronolTable)
                    {
                        CallSizeFArr[0] = graphics.MeasureString(CallDetailsList[iCurrEntry].Type.ToString(), ExtendedPrint.ExPrint.TextFont);
                        strValuesArr[0] = CallDetailsList[this.iCurrEntry].Type.ToString();
                    }

                    j = this.bChronolTable ? 1 : 0;

                    CallSizeFArr[j] = graphics.MeasureString(this.CallDetailsList[this.iCurrEntry].Name, ExtendedPrint.ExPrint.TextFont);
                    CallSizeFArr[j + 1] = graphics.MeasureString(this.CallDetailsList[this.iCurrEntry].Number, ExtendedPrint.ExPrint.TextFont);
                    CallSizeFArr[j + 2] = graphics.MeasureString(DTFormat.DTSToString(this.CallDetailsList[this.iCurrEntry].DateTime), ExtendedPrint.ExPrint.TextFont);
                    CallSizeFArr[j + 3] = graphics.MeasureString(this.CallDetailsList[this.iCurrEntry].Duration.ToString(), ExtendedPrint.ExPrint.TextFont);

                    // The row height is measured before anything of the row is drawn, so a row
                    // that does not fit is left whole for the next page.
                    float fTableHeightT = this.MaxHeight(CallSizeFArr) + (iCellVerticalSpacing * 2);

                    if (_fY + fTableHeightT > _MarginsRect.Bottom)
                        return false;

                    strValuesArr[j] = this.CallDetailsList[this.iCurrEntry].Name;
                    strValuesArr[j + 1] = this.CallDetailsList[this.iCurrEntry].Number;
                    strValuesArr[j + 2] = DTFormat.DTSToString(this.CallDetailsList[this.iCurrEntry].DateTime);
                    // The duration cell is left blank for missed calls and for zero durations, so
                    // chronological tables also show no duration on those rows.
                    strValuesArr[j + 3] = this.CallDetailsList[this.iCurrEntry].Type == CallType.MissedCall
                        || this.CallDetailsList[this.iCurrEntry].Duration == TimeSpan.Zero ? string.Empty
                        : this.CallDetailsList[this.iCurrEntry].Duration.ToString();

                    PrintRow(
                        graphics,
                        _MarginsRect,
                        ref _fY,
                        ExtendedPrint.ExPrint.TextFont,
                        strValuesArr,
                        fTableHeightT);

                    // Advanced only after a row is drawn, so a row rejected for lack of space is
                    // the first one tried on the next page.
                    ++this.iCurrEntry;
                }

                return true;
            }

        }
        #endregion Table subclass

        /// <summary>
        /// Page counter and index of the table being printed; both are reset at begin-print and
        /// carried across PrintPage calls.
        /// </summary>
        int iCurPage;
        int iCurTable;

        /// <summary>
        /// When true, DataGrid_FormattingRow leaves rows untouched.
        /// </summary>
        private bool IsInitGrid { get; set; }

        /// <summary>
        /// One slot per call type value, built on the first printed page; a slot stays null when no
        /// checked call has that type.
        /// </summary>
        Table[] TablesArray;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuFindNext;
        private System.Windows.Forms.ToolStripMenuItem menuExport;
        private System.Windows.Forms.ToolStripMenuItem menuExportExcel;
        private System.Windows.Forms.ToolStripMenuItem menuFind;
        private System.Windows.Forms.ToolStrip m_DefaultToolBar;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripMenuItem menuPrint;
        private System.Windows.Forms.Panel m_CallsViewPanel;
        private System.Windows.Forms.ToolStripMenuItem menuPrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuCopy;
        private System.Windows.Forms.ContextMenuStrip m_DefaultMenu;
        internal System.Windows.Forms.ToolStripMenuItem menuImport;
        internal System.Windows.Forms.ToolStripMenuItem menuImportExcel;
        private System.Windows.Forms.ToolStripMenuItem menuExportCSV;
        private System.Windows.Forms.ImageList imageList1;

        public CallsLogPage() : base(ContentManager.Configuration.GlobalTypes.eType.CallLog, new CallLogFindForm())
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the checked rows, not the selected ones, to the chosen CSV file; the first filter
        /// entry saves as UTF-8 and any other as UTF-16 (Encoding.Unicode). Nothing is written when
        /// no row is checked.
        /// </summary>
        private void MenuExportCSV_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK != CSvFileDialog.ShowDialog())
                return;

            IList<CallDataInfo> lItems = CheckedItems;

            if (0 < lItems.Count)
            {
                CSvExport.ToCSV(lItems, new FileInfo(CSvFileDialog.FileName),
                    (1 == CSvFileDialog.FilterIndex) ? Encoding.UTF8 : Encoding.Unicode);
            }
        }

        /// <summary>
        /// Ctrl+B returns without marking the key handled; Ctrl+C copies the selection; Ctrl+A
        /// selects every row with the selection handler detached, so it does not run for each
        /// change, then calls it once to update the copy commands.
        /// </summary>
        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.B)
                return;
            else if (e.Control && e.KeyCode == Keys.C)
            {
                MenuCopy_Click(sender, EventArgs.Empty);

                e.Handled = true;
                return;
            }
            else if (e.Control && e.KeyCode == Keys.A)
            {
                this._DataGrid.SelectionChanged -= new System.EventHandler(this.DataGrid_SelectionChanged);
                _DataGrid.SelectAllRows();
                this._DataGrid.SelectionChanged += new System.EventHandler(this.DataGrid_SelectionChanged);

                DataGrid_SelectionChanged(_DataGrid, EventArgs.Empty);

                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Copies the selected rows, not the checked ones, to the clipboard; does nothing when the
        /// selection is empty.
        /// </summary>
        private void MenuCopy_Click(object sender, EventArgs e)
        {
            IList<CallDataInfo> lItems = SelectedItems;

            if (0 < lItems.Count)
            {
                ClipboardCopy.ClipboardExport(lItems);
            }
        }

        /// <summary>
        /// Both print commands check the grid's row count, not the number of checked rows, before
        /// starting.
        /// </summary>
        private void MenuPrintPreview_Click(object sender, EventArgs e)
        {
            if (0 == _DataGrid.RowCount)
            {
                ExtendedPrint.ExPrint.NothingToPrintMsg(AppConfig.Title);
                return;
            }

            PrintPreview();
        }

        private void MenuPrint_Click(object sender, EventArgs e)
        {
            if (0 == _DataGrid.RowCount)
            {
                ExtendedPrint.ExPrint.NothingToPrintMsg(AppConfig.Title);
                return;
            }

            Print();
        }

        private void MenuExportExcel_Click(object sender, EventArgs e)
        {
            ExportImportExcel(true);
        }

        private void MenuImportExcel_Click(object sender, EventArgs e)
        {
            ExportImportExcel(false);
        }

        /// <summary>
        /// Shows and focuses the find form only when it exists, is not disposed and this page is
        /// visible.
        /// </summary>
        private void MenuFind_Click(object sender, EventArgs e)
        {
            if ((null != this.FindForm) && !this.FindForm.IsDisposed && IsVisible)
            {
                this.FindForm.Show();
                this.FindForm.Activate();
            }
        }

        private void MenuFindNext_Click(object sender, EventArgs e)
        {
            if ((null != this.FindForm) && !this.FindForm.IsDisposed && IsVisible)
            {
                OnFindNextClick(this.FindForm, null);
            }
        }

        /// <summary>
        /// Keeps commands in step with the check boxes: print, preview and CSV export need at least
        /// one checked row, and Excel export also needs Excel to be installed.
        /// InternalModifyToolStripItems also calls this with a null argument.
        /// </summary>
        private void DataGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            this.menuExportExcel.Enabled = ((CountChecked > 0) && Base.BasePage.ExcelInstalled);
            this.menuPrint.Enabled = this.menuExportCSV.Enabled = this.menuPrintPreview.Enabled = CountChecked > 0;
        }


        #region Printing



        private void Print()
        {
            ExtPrint.Print(new PrintEventHandler(this.OnPrintDoc_BeginPrint), new PrintPageEventHandler(this.OnPrintDoc_PrintPage), true);
        }

        private void PrintPreview()
        {
            ExtPrint.PrintPreview(new PrintEventHandler(this.OnPrintDoc_BeginPrint), new PrintPageEventHandler(this.OnPrintDoc_PrintPage));
        }

        /// <summary>
        /// Runs at the start of each print job, so a preview followed by a print starts again from
        /// page one and the first table.
        /// </summary>
        private void OnPrintDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            this.iCurPage = 0;
            this.iCurTable = 0;
        }

        private void OnPrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.HasMorePages = PrintPage(e.Graphics, e.MarginBounds);
        }

        /// <summary>
        /// Draws one page and returns true when another page is needed. Each page draws the title
        /// above the top margin and the page number at the bottom, then prints tables from the
        /// current one onward, separated by the inter-table spacing. A table that runs out of room
        /// makes this return true while it keeps its own row position, so the next call resumes
        /// inside it.
        /// </summary>
        public bool PrintPage(Graphics graphics, Rectangle _MarginsRect)
        {
            ++this.iCurPage;

            // Tables are built and measured once per job on the first page's Graphics; later pages
            // reuse them.
            if (1 == this.iCurPage)
                MeasureLists(graphics);

            // Title is placed 50 units above the top margin, outside the printable area used by
            // the tables.
            ExtendedPrint.ExPrint.DrawStringInTheMiddleOfTheLine(ExtendedPrint.ExPrint.TextBrush, graphics, _MarginsRect, (AppConfig.Title + " " + Resources.g_strCallsLog),
                ExtendedPrint.ExPrint.TitleFont, _MarginsRect.Top - 50);


            ExtendedPrint.ExPrint.DrawStringInTheMiddleOfTheBottomLine(ExtendedPrint.ExPrint.TextBrush, graphics, _MarginsRect, (Resources.g_strPage + " " + this.iCurPage.ToString()), ExtendedPrint.ExPrint.TitleFont);

            float fCurY = _MarginsRect.Top;

            while (this.iCurTable < TablesArray.Length)
            {
                // Call types with no checked calls leave a null slot and are skipped.
                if (null == TablesArray[this.iCurTable])
                {
                    ++this.iCurTable;
                    continue;
                }

                if (!TablesArray[this.iCurTable].PrintTable(graphics, _MarginsRect, ref fCurY))
                    return true;

                ++iCurTable;

                // Returning here avoids adding spacing after the last table.
                if (this.iCurTable >= TablesArray.Length)
                    return false;

                fCurY = fCurY + Table.iInterTableSpacing;
            }

            // Reached when the remaining slots are all null or no table is left to print.
            return false;
        }

        /// <summary>
        /// Builds one Table per call type that has checked calls, at the slot matching the type's
        /// integer value, and measures each. If CheckedItemsByType returns an empty array,
        /// TablesArray keeps its earlier value.
        /// </summary>
        private void MeasureLists(Graphics graphics)
        {
            IList<CallDataInfo>[] CallsByTypeArray = CheckedItemsByType;

            if (0 < CallsByTypeArray.Length)
            {
                TablesArray = new Table[CallsByTypeArray.Length];

                for (int i = 0; i < TablesArray.Length; ++i)
                {
                    if (null != CallsByTypeArray[i])
                    {
                        // The slot index is cast back to CallType, which holds because
                        // CheckedItemsByType fills each slot by that same integer value.
                        TablesArray[i] = new Table((CallType)i, CallsByTypeArray[i], this, false);
                        TablesArray[i].MeasureTable(graphics);
                    }
                }
            }
        }

        #endregion Printing



        #region Load/Save

        /// <summary>
        /// Replaces the grid contents with the given items, wrapping each in an Aggregated record
        /// with a one-based Index and a check flag. CheckAll checks every row, UncheckAll none, and
        /// any other value checks a row when its one-based index is in chkItems. A null or empty
        /// list, or one that is not an IList&lt;CallDataInfo&gt;, binds nothing, leaving a grid
        /// that had rows unbound.
        /// </summary>
        protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            if (0 < this.Count)
            {
                try
                {
                    // Errors while unbinding are ignored so the filters are still cleared and the
                    // new data can be bound.
                    _DataGrid.SetDataBinding(null, string.Empty);
                }
                catch { }
                this._DataGrid.RemoveFilters();
            }

            IList<CallDataInfo> list = items as IList<CallDataInfo>;

            if (null != list && 0 < list.Count)
            {
                this._DataGrid.SetDataBinding(
                    list.Aggregate(
                        new BindingList<Aggregated<CallDataInfo>>(),
                        (seed, item) =>
                        {
                            // seed.Count + 1 is read before Add, so the first item gets index 1;
                            // for example chkItems {1, 3} with a typeChk other than CheckAll or
                            // UncheckAll checks the first and third calls.
                            seed.Add(new Aggregated<CallDataInfo>
                            {
                                Item = item,
                                IsChecked = TypeChecked.CheckAll == typeChk ||
                                           (TypeChecked.UncheckAll != typeChk &&
                                            chkItems.Contains(seed.Count + 1)
                                            ),
                                Index = seed.Count + 1
                            }
                            );

                            return seed;
                        }
                    ),
                    string.Empty
                );

                // Columns are built only when the grid has no root table yet, that is on the first
                // bind; the row formatter is detached while the columns are replaced and attached
                // again afterwards.
                if (null == _DataGrid.RootTable)
                {
                    this._DataGrid.FormattingRow -= new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);

                    InitGrid();

                    this._DataGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);
                }
            }
        }

        /// <summary>
        /// Lets the grid build its table from the bound data, then replaces the columns with a
        /// fixed set: an editable check box, the index, and the call's type, name, number, date and
        /// time and duration, read through the Item path of each Aggregated row. Every column other
        /// than the check box uses EditType.NoEdit.
        /// </summary>
        private void InitGrid()
        {
            this._DataGrid.RetrieveStructure();

            this._DataGrid.RootTable.Columns.Clear();
            this._DataGrid.RootTable.AllowEdit = InheritableBoolean.True;

            GridEXColumn col = this._DataGrid.RootTable.Columns.Add("IsChecked", ColumnType.CheckBox, EditType.CheckBox);
            col.Width = 30;
            col.Caption = "";
            col.AllowSize = false;
            col.Selectable = true;
            col.FilterEditType = FilterEditType.CheckList;

            col = this._DataGrid.RootTable.Columns.Add("Index", ColumnType.Text, EditType.NoEdit);
            col.Width = 45;
            col.Caption = Resources.g_strIndex;

            col = this._DataGrid.RootTable.Columns.Add("Item.Type", ColumnType.ImageAndText, EditType.NoEdit);
            col.Caption = Resources.g_strType;
            col.FilterEditType = FilterEditType.Combo;
            // Type compares by its displayed text, which DataGrid_FormattingRow sets to the
            // localized type name.
            col.CompareTarget = ColumnCompareTarget.Text;

            col = this._DataGrid.RootTable.Columns.Add("Item.Name", ColumnType.Text, EditType.NoEdit);
            col.Caption = Resources.g_strName;
            col.FilterEditType = FilterEditType.Combo;

            col = this._DataGrid.RootTable.Columns.Add("Item.Number", ColumnType.Text, EditType.NoEdit);
            col.Caption = Resources.g_strNumber;
            col.FilterEditType = FilterEditType.Combo;

            col = this._DataGrid.RootTable.Columns.Add("Item.DateTime", ColumnType.Text, EditType.NoEdit);
            col.Caption = Resources.g_strDateTime;
            col.FormatMode = FormatMode.UseIFormattable;
            col.FilterEditType = FilterEditType.Combo;
            // Date and time are formatted through the value's IFormattable implementation with a
            // short date and long time pattern.
            col.FormatString = DateTimePattern.ShortDateLongTimePattern;

            col = this._DataGrid.RootTable.Columns.Add("Item.Duration", ColumnType.Text, EditType.NoEdit);
            col.Caption = Resources.g_strDuration;
            col.FilterEditType = FilterEditType.Combo;
            col.CompareTarget = ColumnCompareTarget.Text;
        }

        /// <summary>
        /// Sets the type cell's text to the localized type name and picks its icon by position in
        /// imageList1: 0 for dialed, 1 for received, 2 for missed, and -1, no image, for any other
        /// type.
        /// </summary>
        private void DataGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            if (IsInitGrid)
                return;

            var row = e.Row.DataRow as Aggregated<CallDataInfo>;
            if (null == row)
                return;

            e.Row.Cells["Item.Type"].Text = row.Item.LocType;

            switch (row.Item.Type)
            {
                case CallType.DialedCall:
                    e.Row.Cells["Item.Type"].ImageIndex = 0;
                    break;
                case CallType.ReceivedCall:
                    e.Row.Cells["Item.Type"].ImageIndex = 1;
                    break;
                case CallType.MissedCall:
                    e.Row.Cells["Item.Type"].ImageIndex = 2;
                    break;
                default:
                    e.Row.Cells["Item.Type"].ImageIndex = -1;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Refreshes command states from the current checks, selection and row count, except while
        /// items are being deserialized.
        /// </summary>
        protected override void InternalModifyToolStripItems()
        {
            if (Deserializing)
                return;

            DataGrid_CellValueChanged(this._DataGrid, null);   
            DataGrid_SelectionChanged(this._DataGrid, null);

            SetFindMenuItems();
        }

        /// <summary>
        /// Copy is enabled only when at least one row is selected.
        /// </summary>
        private void DataGrid_SelectionChanged(object sender, EventArgs e)
        {
            this.btnCopy.Enabled = this.menuCopy.Enabled = (0 < CountSelected);
        }

        protected override ContextMenuStrip DefaultMenu
        {
            get { return this.m_DefaultMenu; }
        }


        protected override ToolStrip DefaultToolBar
        {
            get { return this.m_DefaultToolBar; }
        }

        /// <summary>
        /// The components container owns the context menu and image list, so disposing it releases
        /// them before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menus, toolbar, panel and image list, wires the grid and menu events and
        /// applies localized resources; the context menu and image list are created with components
        /// so Dispose releases them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallsLogPage));
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DefaultToolBar = new System.Windows.Forms.ToolStrip();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CallsViewPanel = new System.Windows.Forms.Panel();
            this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DefaultMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            this.m_DefaultToolBar.SuspendLayout();
            this.m_CallsViewPanel.SuspendLayout();
            this.m_DefaultMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DataGrid
            // 
            this._DataGrid.ImageList = this.imageList1;
            resources.ApplyResources(this._DataGrid, "_DataGrid");
            this._DataGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.DataGrid_CellValueChanged);
            this._DataGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DataGrid_KeyUp);
            this._DataGrid.SelectionChanged += new System.EventHandler(this.DataGrid_SelectionChanged);
            this._DataGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.DataGrid_FormattingRow);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuFindNext
            // 
            resources.ApplyResources(this.menuFindNext, "menuFindNext");
            this.menuFindNext.Name = "menuFindNext";
            this.menuFindNext.Click += new System.EventHandler(this.MenuFindNext_Click);
            // 
            // menuExport
            // 
            this.menuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExportExcel,
            this.menuExportCSV});
            this.menuExport.Name = "menuExport";
            resources.ApplyResources(this.menuExport, "menuExport");
            // 
            // menuExportExcel
            // 
            resources.ApplyResources(this.menuExportExcel, "menuExportExcel");
            this.menuExportExcel.Name = "menuExportExcel";
            this.menuExportExcel.Click += new System.EventHandler(this.MenuExportExcel_Click);
            // 
            // menuExportCSV
            // 
            resources.ApplyResources(this.menuExportCSV, "menuExportCSV");
            this.menuExportCSV.Name = "menuExportCSV";
            this.menuExportCSV.Click += new System.EventHandler(this.MenuExportCSV_Click);
            // 
            // menuFind
            // 
            resources.ApplyResources(this.menuFind, "menuFind");
            this.menuFind.Name = "menuFind";
            this.menuFind.Click += new System.EventHandler(this.MenuFind_Click);
            // 
            // m_DefaultToolBar
            // 
            resources.ApplyResources(this.m_DefaultToolBar, "m_DefaultToolBar");
            this.m_DefaultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_DefaultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopy});
            this.m_DefaultToolBar.Name = "m_DefaultToolBar";
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // menuPrint
            // 
            resources.ApplyResources(this.menuPrint, "menuPrint");
            this.menuPrint.Name = "menuPrint";
            this.menuPrint.Click += new System.EventHandler(this.MenuPrint_Click);
            // 
            // m_CallsViewPanel
            // 
            this.m_CallsViewPanel.Controls.Add(this._DataGrid);
            resources.ApplyResources(this.m_CallsViewPanel, "m_CallsViewPanel");
            this.m_CallsViewPanel.Name = "m_CallsViewPanel";
            // 
            // menuPrintPreview
            // 
            resources.ApplyResources(this.menuPrintPreview, "menuPrintPreview");
            this.menuPrintPreview.Name = "menuPrintPreview";
            this.menuPrintPreview.Click += new System.EventHandler(this.MenuPrintPreview_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuCopy
            // 
            resources.ApplyResources(this.menuCopy, "menuCopy");
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Click += new System.EventHandler(this.MenuCopy_Click);
            // 
            // m_DefaultMenu
            // 
            this.m_DefaultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopy,
            this.toolStripSeparator4,
            this.menuFind,
            this.menuFindNext,
            this.toolStripSeparator2,
            this.menuPrint,
            this.menuPrintPreview,
            this.toolStripSeparator1,
            this.menuExport,
            this.menuImport});
            this.m_DefaultMenu.Name = "cmenuOperations";
            resources.ApplyResources(this.m_DefaultMenu, "m_DefaultMenu");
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
            this.menuImportExcel.Click += new System.EventHandler(this.MenuImportExcel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OutgoingCall.ico");
            this.imageList1.Images.SetKeyName(1, "IncomingCall.ico");
            this.imageList1.Images.SetKeyName(2, "MissedCall.ico");

            // 
            // CallsLogViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_DefaultToolBar);
            this.Controls.Add(this.m_CallsViewPanel);
            this.Name = "CallsLogViewer";
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this.m_DefaultToolBar.ResumeLayout(false);
            this.m_DefaultToolBar.PerformLayout();
            this.m_CallsViewPanel.ResumeLayout(false);
            this.m_DefaultMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Find

        /// <summary>
        /// Looks for the next row matching the form's criteria, starting after the selected row or,
        /// with no selection, after LastSearchIndex, and wraps around to the top. A match becomes
        /// the current row and is stored in LastSearchIndex; with no match anywhere the form shows
        /// its no-match message.
        /// </summary>
        private void FindNext(CallLogFindForm form)
        {
            if (null == form)
            {
                return;
            }

            int nRows = _DataGrid.RowCount;
            if (0 == nRows)
            {
                form.NoMatchingRecordMsg(); // can't perform search on empty list
                return;
            }

            // reset start position
            if (null != _DataGrid.SelectedItems && 0 < _DataGrid.SelectedItems.Count)
            {
                int pos = _DataGrid.SelectedItems[0].Position;
                if (pos < _DataGrid.RowCount)
                {
                    LastSearchIndex = pos;
                }
            }

            // Example: with 10 rows and row 7 selected, rows 8 and 9 are tried first, then rows 0
            // to 7, so the starting row is checked last.
            for (int i = LastSearchIndex + 1; i < nRows; ++i)
            {
                var row = _DataGrid.GetRow(i);
                if (null != row && IsMatch(((Aggregated<CallDataInfo>)row.DataRow).Item, form.SData))
                {
                    // Clears the old selection and moves the current row to the match.
                    _DataGrid.SelectedItems.Clear();
                    _DataGrid.Row = row.Position;
                    LastSearchIndex = i;
                    return;
                }
            }

            // The wrap-around pass includes LastSearchIndex itself, so a single match on the
            // starting row is still found.
            for (int i = 0; i <= LastSearchIndex && i < nRows; ++i)
            {
                var row = _DataGrid.GetRow(i);
                if (null != row && IsMatch(((Aggregated<CallDataInfo>)row.DataRow).Item, form.SData))
                {
                    _DataGrid.SelectedItems.Clear();
                    _DataGrid.Row = row.Position;
                    LastSearchIndex = i;
                    return;
                }
            }


            form.NoMatchingRecordMsg();
        }

        /// <summary>
        /// Every criterion that is set must hold, and an empty or unset criterion is ignored: phone
        /// number compared with both EqualsTo flags false, name compared with the form's
        /// NameMatchCase and NameMatchWhole flags, and date and time and duration ranges whose
        /// bounds both count as inside. A null call or null criteria never matches.
        /// </summary>
        private bool IsMatch(CallDataInfo call, CallLogSearchData callSearch)
        {
            if (null == call || null == callSearch)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(callSearch.PhoneNumber))
            {
                if (String.IsNullOrEmpty(call.Number) || !call.Number.EqualsTo(callSearch.PhoneNumber, false, false))
                {
                    return false;
                }
            }
            if (!String.IsNullOrEmpty(callSearch.Name))
            {
                if (String.IsNullOrEmpty(call.Name) || !call.Name.EqualsTo(callSearch.Name, callSearch.NameMatchCase, callSearch.NameMatchWhole))
                {
                    return false;
                }
            }
            if (callSearch.SearchCallTime)
            {
                if (!(call.DateTime >= callSearch.CallTimeFrom && call.DateTime <= callSearch.CallTimeTo))
                {
                    return false;
                }
            }
            if (callSearch.SearchCallDuration)
            {
                if (!(call.Duration >= callSearch.CallDurationFrom && call.Duration <= callSearch.CallDurationTo))
                {
                    return false;
                }
            }

            // Type filtering applies only when at least one type box is ticked; with none ticked
            // every type passes, and a type outside the three listed cases passes as well.
            if (callSearch.DialedCallsMatch || callSearch.ReceivedCallsMatch || callSearch.MissedCallsMatch)
            {
                switch (call.Type)
                {
                    case CallType.DialedCall:
                        if (!callSearch.DialedCallsMatch)
                        {
                            return false;
                        }
                        break;
                    case CallType.MissedCall:
                        if (!callSearch.MissedCallsMatch)
                        {
                            return false;
                        }
                        break;
                    case CallType.ReceivedCall:
                        if (!callSearch.ReceivedCallsMatch)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Find and Find Next need at least one item on the page.
        /// </summary>
        private void SetFindMenuItems()
        {
            this.menuFind.Enabled = this.menuFindNext.Enabled = (Count > 0);
        }

        /// <summary>
        /// Ignores senders that are not a live CallLogFindForm, and does nothing while the page is
        /// hidden.
        /// </summary>
        protected override void OnFindNextClick(object sender, EventArgs e)
        {
            CallLogFindForm form = sender as CallLogFindForm;
            if (null == form || form.IsDisposed || !IsVisible)
            {
                return;
            }
            FindNext(form);
        }

        #endregion

        #region Export/Import

        /// <summary>
        /// Exports the checked rows to the worksheet and returns whether an export ran.
        /// ExportNameRef passes the flat checked list; ExportAll passes the per-type lists and
        /// renames the sheet to the page's localized name. Returns false with no worksheet, no
        /// checked rows or another export type.
        /// </summary>
        public override bool InternalExportExcel(Microsoft.Office.Interop.Excel.Worksheet worksheet, ExportType exType)
        {
            if (null == worksheet)
                return false;

            IList<CallDataInfo> selItems;

            if (0 < (selItems = CheckedItems).Count)
            {

                switch (exType)
                {
                    case ExportType.ExportNameRef:
                        return ExcelExport.PageExportContactIden(worksheet, selItems, LocalizedName);

                    case ExportType.ExportAll:

                        IList<CallDataInfo>[] itemByType = CheckedItemsByType;

                        if (0 < itemByType.Length)
                        {
                            worksheet.Name = LocalizedName;

                            return ExcelExport.PageExportAll(worksheet, itemByType);
                        }
                        break;
                }
            }

            return false;
        }
        
        #endregion

        /// <summary>
        /// Collects the call of every checked row in the grid's data-row order; returns an empty
        /// list when there is no grid or no data rows.
        /// </summary>
        private IList<CallDataInfo> CheckedItems
        {
            get 
            {
                if (null == _DataGrid || null == _DataGrid.GetDataRows())
                    return new List<CallDataInfo>();

                 return _DataGrid
                    .GetDataRows()
                        .Aggregate(new List<CallDataInfo>(), (seed, row) =>
                           {
                               var item = row.DataRow as Aggregated<CallDataInfo>;

                               if (null != item && item.IsChecked)
                                   seed.Add(item.Item);

                               return seed;
                           }
                       );
            }
        }

        /// <summary>
        /// Collects the call behind each selected grid item, skipping items whose row is not a call
        /// record; empty when nothing is selected.
        /// </summary>
        private IList<CallDataInfo> SelectedItems
        {
            get
            {
                if (null == _DataGrid || null == _DataGrid.SelectedItems)
                    return new List<CallDataInfo>();

                return _DataGrid.SelectedItems
                        .Cast<GridEXSelectedItem>()
                            .Aggregate(new List<CallDataInfo>(), (seed, row) =>
                               {
                                   var item = row.GetRow().DataRow as Aggregated<CallDataInfo>;

                                   if (null != item)
                                       seed.Add(item.Item);

                                   return seed;
                               }
                           );
            }
        }

        /// <summary>
        /// Groups the checked calls into an array with one slot per CallType name, each call placed
        /// by its type's integer value; a slot stays null when no checked call has that type.
        /// Example: checked calls of types 0, 2 and 0 give slot 0 with two calls, slot 1 null and
        /// slot 2 with one call.
        /// </summary>
        public IList<CallDataInfo>[] CheckedItemsByType
        {
            get
            {
                var valuesCount = Enum.GetNames(typeof(CallType)).Length;

                return _DataGrid
                    .GetDataRows()
                        .Aggregate(new List<CallDataInfo>[valuesCount], (seed, row) =>
                               {
                                   var item = row.DataRow as Aggregated<CallDataInfo>;

                                   if (null != item && item.IsChecked)
                                   {
                                       // The array slot is the integer value of the call type, so
                                       // the enum values must run from zero with no gaps; a value
                                       // at or above the number of values would index past the
                                       // array.
                                       var list = seed[(int)item.Item.Type];
                                       if (null == list)
                                           list = seed[(int)item.Item.Type] = new List<CallDataInfo>();

                                       list.Add(item.Item);
                                   }

                                   return seed;
                               }
                       );
            }
        }

    }
}
