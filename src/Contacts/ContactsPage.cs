/*
 * Keeps the page's contacts in a ContactsContainer of checked wrappers, binds the GridEX grid to
 * it, and passes them to and from the DataPage base through InternalItemsDeserialize and
 * InternalItemsSerialize. The context menu built in InitializeComponent routes commands to
 * handlers. Edit and copy act on the selected rows, and export acts on the checked rows in view.
 * The grid's selection and cell-value events recompute which menu items are enabled. Contacts from
 * Excel and Outlook imports go through Merge, which switches to the page's thread before it
 * changes the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using Localization.Properties;

using Pages.Data;

using Parser.Contact;

using SafeTypesDB;

using Utilities.Extensions;

using Wpf.Other;

using MAPIFolder = Microsoft.Office.Interop.Outlook.MAPIFolder;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Pages.Contacts
{
    /// <summary>
    /// The contacts: a checked list of names with their numbers and texts, edited one at a time, found,
    /// copied, and exported to and imported from CSV, Excel and Outlook.
    /// </summary>
    public class ContactsPage : DataPage
    {
        /// <summary>
        /// The list behind the grid. The grid shows its Entries, InternalItemsSerialize writes them
        /// back, and its MaxNumbers and MaxTexts go to the CSV export.
        /// </summary>
        private readonly ContactsContainer _Contacts = new ContactsContainer();
        private IContainer components;
        private ContextMenuStrip m_DefaultMenu;
        private ToolStripMenuItem menuEdit, menuCopy, menuFind, menuFindNext, menuExport, menuExportCSV, menuExportExcel,
            menuExportOutlook, menuImport, menuImportExcel, menuImportOutlook;

        /// <summary>
        /// OnFindNextClick later casts its sender to ContactsFindForm, so the find form given to
        /// the base must be one.
        /// </summary>
        public ContactsPage()
            : base(GlobalTypes.eType.Contacts, new ContactsFindForm())
        {
            InitializeComponent();
        }

        protected override ContextMenuStrip DefaultMenu { get { return m_DefaultMenu; } }

        /// <summary>
        /// The page offers no toolbar of its own.
        /// </summary>
        protected override ToolStrip DefaultToolBar { get { return null; } }

        /// <summary>
        /// The checked contacts of the rows in view, in their order.
        /// </summary>
        private IList<ContactDataInfo> CheckedItems
        {
            // Reads only the grid's rows in view, so a checked contact hidden by a filter is left
            // out. Every data row is cast to a contact wrapper.
            get { return _DataGrid.GetDataRows().Select(row => (Aggregated<ContactDataInfo>)row.DataRow).Where(c => c.IsChecked).Select(c => c.Item).ToList(); }
        }

        private IList<Aggregated<ContactDataInfo>> SelectedItems
        {
            // Selected items whose row cannot be found are dropped. The rest keep the grid's
            // selection order, and MenuEdit_Click uses only the first.
            get { return _DataGrid.SelectedItems.Cast<GridEXSelectedItem>().Select(item => item.GetRow()).Where(row => row != null).Select(row => (Aggregated<ContactDataInfo>)row.DataRow).ToList(); }
        }

        /// <summary>
        /// Rebuilds the list from the loaded items. Under CheckAll every contact is checked and
        /// under UncheckAll none is. Otherwise a contact is checked when its 1-based position is in
        /// chkItems: with items a, b, c and chkItems {2}, b is added while Count is 1, so 1 + 1 = 2
        /// is found and only b is checked.
        /// </summary>
        protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            // The grid is unbound before the list is emptied and refilled, and bound again once
            // the list is full.
            _DataGrid.SetDataBinding(null, string.Empty);
            // Filters from the previous content would otherwise keep hiding rows of the new
            // content.
            _DataGrid.RemoveFilters();
            _Contacts.RemoveAll();
            // Add gives each contact the next index, the number its checked mark is kept under.
            foreach (ContactDataInfo item in items)
                _Contacts.Add(new Aggregated<ContactDataInfo> { Item = item, IsChecked = typeChk == TypeChecked.CheckAll || (typeChk != TypeChecked.UncheckAll && chkItems.Contains(_Contacts.Count + 1)) });
            _DataGrid.SetDataBinding(_Contacts.Entries, string.Empty);
            // The columns are set up only on the first load, and later loads keep them.
            if (_DataGrid.RootTable == null)
                InitGrid();
        }

        /// <summary>
        /// The checked marks as the base gives them, with the contacts, in the order of their indexes.
        /// </summary>
        protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
        {
            // The base call supplies the checked marks and their kind, and only the item list is
            // replaced here.
            var done = base.InternalItemsSerialize(out cnvItems, out chkItems, out typeChk);
            // Every entry is written, including unchecked ones and ones hidden by a filter.
            cnvItems = _Contacts.Entries.Select(c => c.Item).ToList();
            return done;
        }

        protected override void InternalModifyToolStripItems()
        {
            // Edit and Copy need a selected row, Find needs any contact, and Export needs a
            // checked one. Import is off for a read-only pack or in forensic mode, and the Excel
            // and Outlook items also need that program installed. The grid's cell-value event
            // calls this method again, so toggling a check box updates Export.
            menuEdit.Enabled = menuCopy.Enabled = CountSelected > 0;
            menuFind.Enabled = menuFindNext.Enabled = Count > 0;
            menuExport.Enabled = CountChecked > 0;
            menuImport.Enabled = !PackIsReadOnly && !ForensicMode;
            menuExportExcel.Enabled = menuImportExcel.Enabled = ExcelInstalled;
            menuExportOutlook.Enabled = menuImportOutlook.Enabled = OutlookInstalled;
        }

        private void InitGrid()
        {
            // The structure is retrieved and then every column is cleared, so only the columns
            // added below appear, in this order.
            _DataGrid.RetrieveStructure();
            _DataGrid.RootTable.Columns.Clear();
            // Editing is allowed on the table, and AddColumn makes every text column NoEdit, so
            // the check box column is the only one that takes input.
            _DataGrid.RootTable.AllowEdit = InheritableBoolean.True;
            var col = _DataGrid.RootTable.Columns.Add("IsChecked", ColumnType.CheckBox, EditType.CheckBox);
            col.Width = 30;
            col.Caption = string.Empty;
            // The check box column gets no filter editor.
            col.FilterEditType = FilterEditType.NoEdit;
            AddColumn("Index", Resources.g_strIndex).Width = 45;
            // Column keys are paths through the wrapper, so Item.FullName reads the wrapped
            // contact's name.
            AddColumn("Item.FullName", Resources.g_strName);
            AddColumn("Item.LocEntrySource", Resources.g_strStorage).Width = 60;
            // Filled by DataGrid_FormattingRow.
            AddColumn("Numbers", Resources.g_strNumber).Width = 200;
            AddColumn("Texts", Resources.g_strText).Width = 200;
        }

        /// <summary>
        /// Adds a read-only text column and returns it so the caller can set its width. Because
        /// CompareTarget is the displayed text, comparisons on Numbers and Texts use what
        /// DataGrid_FormattingRow put in the cells.
        /// </summary>
        private GridEXColumn AddColumn(string key, string caption)
        {
            var col = _DataGrid.RootTable.Columns.Add(key, ColumnType.Text, EditType.NoEdit);
            col.Caption = caption;
            col.CompareTarget = ColumnCompareTarget.Displayed;
            return col;
        }

        /// <summary>
        /// Fills the Numbers and Texts cells as each row is formatted. Each entry becomes its
        /// type's ShortName from TypesDB followed by its value, and the entries are joined with ",
        /// ". For example, short names M and H with values 123 and 456 give "M123, H456". Rows
        /// without a contact wrapper are left alone.
        /// </summary>
        private void DataGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            var contact = e.Row.DataRow as Aggregated<ContactDataInfo>;
            if (contact == null)
                return;
            e.Row.Cells["Numbers"].Text = string.Join(", ", contact.Item.PhoneNums.Select(entry => TypesDB.DB[entry.Type].ShortName + entry.Value));
            e.Row.Cells["Texts"].Text = string.Join(", ", contact.Item.TextFields.Select(entry => TypesDB.DB[entry.Type].ShortName + entry.Value));
        }

        /// <summary>
        /// Edits a copy of the first selected contact (the form changes what it is given even when it is
        /// cancelled), which replaces the contact on OK.
        /// </summary>
        private void MenuEdit_Click(object sender, EventArgs e)
        {
            var contact = SelectedItems.FirstOrDefault();
            if (contact == null)
                return;
            var copy = new ContactDataInfo(contact.Item);
            // The form opens read-only for a read-only pack or in forensic mode.
            using (var form = new EditContactForm(copy, PackIsReadOnly || ForensicMode))
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
            // Only after OK does the edited copy take the entry's place, and only then is the page
            // marked for saving.
            _Contacts.Replace(contact, copy);
            SerializationRequired = true;
        }

        private void MenuCopy_Click(object sender, EventArgs e)
        {
            // Copies the selected contacts, not the checked ones, in selection order.
            ClipboardCopy.ClipboardExport(SelectedItems.Select(c => c.Item).ToList());
        }

        private void MenuFind_Click(object sender, EventArgs e)
        {
            // Activate brings the form to the front when it is already shown.
            FindForm.Show();
            FindForm.Activate();
        }

        private void MenuFindNext_Click(object sender, EventArgs e)
        {
            // FindForm is passed as the sender because OnFindNextClick reads the search data from
            // its sender.
            OnFindNextClick(FindForm, e);
        }

        /// <summary>
        /// Selects the next row after the selected one (or the last found) whose contact matches, going
        /// round to the top.
        /// </summary>
        protected override void OnFindNextClick(object sender, EventArgs e)
        {
            var search = ((ContactsFindForm)sender).SData;
            var rows = _DataGrid.GetDataRows();
            // When a row is selected, the search starts from it instead of from the last found
            // row.
            if (_DataGrid.SelectedItems.Count > 0)
                LastSearchIndex = _DataGrid.SelectedItems[0].Position;
            // Tries every row once, starting just after the start row and ending on it. With 5
            // rows and a start of 3, positions 4, 0, 1, 2 and 3 are tried. With no rows the loop
            // does not run and the no-match message is shown.
            for (int i = 1; i <= rows.Length; i++)
            {
                var index = (LastSearchIndex + i) % rows.Length;
                if (IsMatch(((Aggregated<ContactDataInfo>)rows[index].DataRow).Item, search))
                {
                    // The selection is cleared and the found row is made current, and
                    // LastSearchIndex keeps it as the start of the next search.
                    _DataGrid.SelectedItems.Clear();
                    _DataGrid.Row = index;
                    LastSearchIndex = index;
                    return;
                }
            }
            ((ContactsFindForm)sender).NoMatchingRecordMsg();
        }

        /// <summary>
        /// The text is found in the contact's name, or in one of its numbers or texts.
        /// </summary>
        private static bool IsMatch(ContactDataInfo contact, ContactSearchData search)
        {
            // An empty search text never matches. The name is tried first, then the values of the
            // numbers and then of the texts, each compared with the form's case and whole-word
            // settings.
            return !string.IsNullOrEmpty(search.Text)
                && new[] { contact.FullName }.Concat(contact.PhoneNums.Concat(contact.TextFields).Select(entry => entry.Value))
                       .Any(text => text.EqualsTo(search.Text, search.TextMatchCase, search.TextMatchWhole));
        }

        /// <summary>
        /// Writes the checked contacts on a worker while the progress form shows; the form closes when the
        /// work is done. Cancel closes it at once, and the file is deleted once the worker is done.
        /// </summary>
        private void MenuExportCSV_Click(object sender, EventArgs e)
        {
            if (CSvFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // The checked contacts, the file name and the encoding are read here, on the page's
            // thread, before the worker starts.
            var items = CheckedItems;
            var file = CSvFileDialog.FileName;
            // Filter 1 is the UTF-8 one.
            var encoding = CSvFileDialog.FilterIndex == 1 ? Encoding.UTF8 : Encoding.Unicode;
            // MaxNumbers and MaxTexts are taken from the whole list, not only from the checked
            // contacts.
            var worker = new Thread(() => CSVExporter.ExportToCSV(items, _Contacts.MaxNumbers, _Contacts.MaxTexts, file, encoding));
            var progress = new ProgressForm(string.Format(Resources.g_strExportTo, "CSV"));
            // The progress timer polls the worker and closes the form once the worker has stopped.
            progress.m_ProgressTimer.Tick += (s, a) => { if (!worker.IsAlive) progress.Close(); };
            worker.Start();
            if (progress.ShowDialog(this) != DialogResult.Cancel)
                return;
            // Join waits for the worker to finish writing before the file is deleted.
            worker.Join();
            File.Delete(file);
        }

        public override bool InternalExportExcel(Worksheet worksheet, ExportType exType)
        {
            var items = CheckedItems;
            // Nothing is written, and false is returned, when there is no worksheet or no checked
            // contact.
            if (worksheet == null || items.Count == 0)
                return false;
            // ExportNameRef goes to PageExportContactIden with the page's name. Any other type
            // renames the sheet after the page and exports the contacts in full.
            if (exType == ExportType.ExportNameRef)
                return ExcelExport.PageExportContactIden(worksheet, items, LocalizedName);
            worksheet.Name = LocalizedName;
            return ExcelExport.PageExportAll(worksheet, items);
        }

        public override void InternalImportExcel(Worksheet worksheet)
        {
            Merge(ExcelImport.ImportEntries(worksheet));
        }

        public override void InternalExportOutlook(MAPIFolder folder)
        {
            // Only the checked contacts in view go to the Outlook folder.
            OutlookExport.ExportContacts(folder.Items, CheckedItems);
        }

        public override void InternalImportOutlook(MAPIFolder folder)
        {
            Merge(OutlookImport.ImportContacts(folder.Items));
        }

        /// <summary>
        /// Called on the import's worker: the contacts join the list on the page's thread.
        /// </summary>
        private void Merge(IList<ContactDataInfo> contacts)
        {
            // An empty import leaves the list unchanged and the page unmarked.
            if (contacts.Count == 0)
                return;
            // Invoke runs the merge on the page's thread and holds the worker until the merge is
            // done.
            Invoke(new Action(() =>
            {
                _Contacts.Merge(contacts);
                SerializationRequired = true;
                Page_EntriesNumChanged();
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu. Export and Import have no click of their own and only open
        /// their sub-items. The Excel and Outlook items call ExportImportExcel or
        /// ExportImportOutlook with true to export and false to import. Double-clicking a row edits
        /// it, and selection and cell-value changes refresh the menu's enabled state.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ContactsPage));
            menuEdit = NewMenuItem(resources, "menuEdit", MenuEdit_Click);
            menuCopy = NewMenuItem(resources, "menuCopy", MenuCopy_Click);
            menuFind = NewMenuItem(resources, "menuFind", MenuFind_Click);
            menuFindNext = NewMenuItem(resources, "menuFindNext", MenuFindNext_Click);
            menuExportCSV = NewMenuItem(resources, "menuExportCSV", MenuExportCSV_Click);
            menuExportExcel = NewMenuItem(resources, "menuExportExcel", (s, e) => ExportImportExcel(true));
            menuExportOutlook = NewMenuItem(resources, "menuExportOutlook", (s, e) => ExportImportOutlook(true));
            menuExport = NewMenuItem(resources, "menuExport", null, menuExportCSV, menuExportExcel, menuExportOutlook);
            menuImportExcel = NewMenuItem(resources, "menuImportExcel", (s, e) => ExportImportExcel(false));
            menuImportOutlook = NewMenuItem(resources, "menuImportOutlook", (s, e) => ExportImportOutlook(false));
            menuImport = NewMenuItem(resources, "menuImport", null, menuImportExcel, menuImportOutlook);
            m_DefaultMenu = new ContextMenuStrip(components) { Name = "m_DefaultMenu" };
            m_DefaultMenu.Items.AddRange(new ToolStripItem[] { menuEdit, menuCopy, new ToolStripSeparator(), menuFind, menuFindNext, new ToolStripSeparator(), menuExport, menuImport });
            _DataGrid.FormattingRow += DataGrid_FormattingRow;
            _DataGrid.RowDoubleClick += (s, e) => MenuEdit_Click(s, e);
            _DataGrid.SelectionChanged += (s, e) => InternalModifyToolStripItems();
            _DataGrid.CellValueChanged += (s, e) => InternalModifyToolStripItems();
            Name = "ContactsPage";
        }

        /// <summary>
        /// Sub-items are added first, then the resources stored under the item's name are applied.
        /// A null click leaves the item without a handler.
        /// </summary>
        private static ToolStripMenuItem NewMenuItem(ComponentResourceManager resources, string name, EventHandler click, params ToolStripItem[] items)
        {
            var item = new ToolStripMenuItem { Name = name };
            item.DropDownItems.AddRange(items);
            resources.ApplyResources(item, name);
            if (click != null)
                item.Click += click;
            return item;
        }
    }
}
