using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContentManager.Configuration;
using Localization.Properties;
using Logger;
using Excel = Microsoft.Office.Interop.Excel;
using Pages.Base;
using Pages.Data;
using Utilities;
using Utilities.Extensions;
using WinForm;

namespace Pages
{
    /// <summary>
    /// The main window: the accessible pages on the left, the current page with its menu and
    /// toolbar on the right, and its count in the status bar.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ListBox _PageList = new ListBox { Dock = DockStyle.Left, Width = 160, IntegralHeight = false };
        private readonly Panel _PagePanel = new Panel { Dock = DockStyle.Fill };
        private readonly MenuStrip _Menu = new MenuStrip();
        private readonly ToolStripMenuItem _PageMenu = new ToolStripMenuItem();
        // Mono lets a menu item answer its shortcut from the menu it was last dropped from: a hidden page's items wait here, in no window.
        private readonly ToolStripMenuItem _HiddenPageMenu = new ToolStripMenuItem();
        private readonly ToolStrip _ToolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripStatusLabel _Status = new ToolStripStatusLabel();
        private readonly Dictionary<GlobalTypes.eType, IList> _Loaded = new Dictionary<GlobalTypes.eType, IList>();

        public MainForm()
        {
            Text = AppConfig.Title;
            Width = 1000;
            Height = 700;
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open pack...", null, (s, e) => OpenPack());
            file.DropDownItems.Add("&Save pack", null, (s, e) => SavePack());
            file.DropDownItems.Add("&Export to Excel...", null, (s, e) => ExportExcel()).Enabled = BasePage.ExcelInstalled;
            file.DropDownItems.Add("&Report settings...", null, (s, e) => { using (var form = new Report.Forms.ReportSettings()) form.ShowDialog(this); });
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            _Menu.Items.AddRange(new ToolStripItem[] { file, _PageMenu });
            var status = new StatusStrip();
            status.Items.Add(_Status);
            Controls.AddRange(new Control[] { _PagePanel, _PageList, _ToolBar, _Menu, status });
            MainMenuStrip = _Menu;
            _PageList.SelectedIndexChanged += (s, e) => ShowPage(_PageList.SelectedItem as BasePage);
            // Mono puts a page's window in the panel's only if the panel's exists first (else only the first page shows).
            var panel = _PagePanel.Handle;
            CreatePages();
        }

        /// <summary>
        /// The pages that could be created, in the order of their types.
        /// </summary>
        public List<BasePage> Pages { get; } = new List<BasePage>();

        public BasePage CurrentPage { get; private set; }

        private void CreatePages()
        {
            foreach (var type in GlobalInfo.Dict.Keys)
            {
                Func<BasePage> create;
                if (!Program.PageFactories.TryGetValue(type, out create))
                    continue;
                BasePage page;
                try
                {
                    page = create();
                }
                catch (Exception ex)
                {
                    EventLogger.WriteEntry(AppConfig.Title, string.Format("The {0} page is left out: {1}", type, ex));
                    continue;
                }
                page.Visible = false;
                _PagePanel.Controls.Add(page);
                // Deserialize marshals to the page's thread, so its handle must exist first.
                var handle = page.Handle;
                page.EntriesNumChanged += (sender, text) => { if (sender == CurrentPage) _Status.Text = text; };
                page.AccessibilityChanged += (t, accessible) => BeginInvoke(new Action(UpdatePageList));
                page.DeserializeDone += (t, error) => { if (error != null) EventLogger.WriteEntry(AppConfig.Title, error.ToString()); };
                page.DragEnter += (sender, e) => e.AcceptCopy();
                page.DragDrop += (sender, e) => AddFiles((BasePage)sender, e.Files);
                Pages.Add(page);
                LoadPage(page);
            }
            UpdatePageList();
        }

        private void UpdatePageList()
        {
            var current = CurrentPage;
            _PageList.Items.Clear();
            _PageList.DisplayMember = "LocalizedName";
            foreach (var page in Pages.Where(p => p.PageAccessible))
                _PageList.Items.Add(page);
            if (current != null && _PageList.Items.Contains(current))
                _PageList.SelectedItem = current;
            else if (_PageList.Items.Count > 0)
                _PageList.SelectedIndex = 0;
            else
                ShowPage(null);
        }

        private void ShowPage(BasePage page)
        {
            if (page == CurrentPage)
                return;
            if (CurrentPage != null)
            {
                CurrentPage.IsVisible = false;
                MoveItems(CurrentPage.DefaultPageMenuItems, _HiddenPageMenu.DropDownItems);
            }
            CurrentPage = page;
            _ToolBar.Items.Clear();
            _Status.Text = string.Empty;
            _PageMenu.Visible = page != null && page.DefaultPageMenuItems != null;
            if (page == null)
                return;
            _PageMenu.Text = page.LocalizedName;
            // The page's items are the same objects each time, so they are moved here again on every switch.
            MoveItems(page.DefaultPageMenuItems, _PageMenu.DropDownItems);
            MoveItems(page.DefaultPageToolBarItems, _ToolBar.Items);
            page.IsVisible = true;
            _Status.Text = page.FormatedTotalEntries;
        }

        private static void MoveItems(ToolStripItem[] items, ToolStripItemCollection to)
        {
            if (items == null)
                return;
            // Mono leaves an added item in its old strip too: it is taken out first.
            foreach (var item in items)
                if (item.Owner != null)
                    item.Owner.Items.Remove(item);
            to.AddRange(items);
        }

        /// <summary>
        /// Gives the page its items from the pack.
        /// </summary>
        public void LoadPage(BasePage page)
        {
            var data = PackFile.Read(page.TypeId);
            _Loaded[page.TypeId] = data.Items;
            page.Deserialize(data.Items, data.Checked, data.TypeChecked, false, false, false);
        }

        /// <summary>
        /// Writes each page's items and checked marks back to the pack.
        /// </summary>
        public void SavePack()
        {
            foreach (var page in Pages)
            {
                var required = page.SerializationRequired;
                IList items;
                IList<int> chkItems;
                TypeChecked typeChk;
                if (!page.ItemsSerialize(out items, out chkItems, out typeChk))
                    continue;
                page.PostItemsSerialize();
                // A page that changed nothing hands back only its checked marks.
                if (PackFile.ItemTypes.ContainsKey(page.TypeId))
                    PackFile.Write(page.TypeId, required && items != null ? items : _Loaded[page.TypeId], chkItems, typeChk);
            }
        }

        /// <summary>
        /// Exports the whole pack to one workbook: a sheet for each page that has something to export, then
        /// one sheet of the names and numbers of all pages.
        /// </summary>
        private void ExportExcel()
        {
            var dlg = new SimpleSaveFileDialog { Title = Resources.g_strExportFileTo, Filter = ExExcel.ExcelFilter, MsgBoxMessage = Resources.g_strFileAcessDenied, MsgBoxTitle = AppConfig.Title };
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                using (var excel = new ExcelAppClassWrapper(true, CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft))
                {
                    var workbook = excel.AddWorkbook();
                    var sheet = workbook.Sheets[1];
                    // A page that answers false wrote nothing: its sheet is given to the next page.
                    foreach (var page in Pages.OfType<DataPage>())
                        if (page.InternalExportExcel(sheet, ExportType.ExportAll))
                            sheet = (Excel.Worksheet)workbook.Sheets.Add(After: sheet);
                    sheet.Name = Resources.g_strContactIdentification;
                    foreach (var page in Pages.OfType<DataPage>())
                        page.InternalExportExcel(sheet, ExportType.ExportNameRef);
                    excel.SaveWorkbook(new FileInfo(dlg.FileName));
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
                DataPage.IEFailed(true);
            }
        }

        private void OpenPack()
        {
            using (var dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                Program.OpenPack(dlg.SelectedPath);
            }
            foreach (var page in Pages)
                LoadPage(page);
        }

        /// <summary>
        /// Copies the files into the page's folder and loads the page again.
        /// </summary>
        public void AddFiles(BasePage page, IList<string> files)
        {
            var dir = page.DesignatedDir;
            dir.Create();
            // A file of the folder itself (copied and pasted on its page) is left as it is.
            foreach (var file in files.Where(File.Exists))
            {
                var copy = Path.Combine(dir.FullName, Path.GetFileName(file));
                if (!string.Equals(Path.GetFullPath(file), copy, StringComparison.OrdinalIgnoreCase))
                    File.Copy(file, copy, true);
            }
            LoadPage(page);
        }
    }
}
