using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ContentManager.Configuration.GlobalTypes;
using Janus.Windows.GridEX;
using Pages;
using Pages.Base;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the start on a new pack folder and pumps the window's messages while a test waits.
    /// </summary>
    public static class Ui
    {
        public static string NewPack()
        {
            var dir = Path.Combine(Path.GetTempPath(), "PagesTest-" + Guid.NewGuid().ToString("N"));
            Pages.Program.Configure(dir);
            return dir;
        }

        /// <summary>
        /// A new pack holding the items of the type, with the given ones checked.
        /// </summary>
        public static void NewPack(eType type, IList items, params int[] chk)
        {
            NewPack();
            PackFile.Write(type, items, chk.ToList(), TypeChecked.CheckGiven);
        }

        /// <summary>
        /// The form's page of type T, once it has its count of items.
        /// </summary>
        public static T Loaded<T>(MainForm form, int count) where T : BasePage
        {
            var page = form.Pages.OfType<T>().Single();
            WaitFor(() => page.Count == count);
            return page;
        }

        /// <summary>
        /// Clicks Find on the page and gives the find form it opened.
        /// </summary>
        public static T OpenFind<T>(BasePage page) where T : Form
        {
            MenuItem(page, "menuFind").PerformClick();
            return (T)FindForm(page);
        }

        /// <summary>
        /// The page's find form, once it has been opened.
        /// </summary>
        public static Form FindForm(BasePage page)
        {
            return (Form)typeof(BasePage).GetProperty("FindForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        public static void SelectRow(GridEX grid, int row)
        {
            grid.Row = row;
            Pump();
        }

        /// <summary>
        /// Selects the row (all rows when it is null) and checks or unchecks the selected rows from the grid's menu.
        /// </summary>
        public static void Check(GridEX grid, int? row, bool check)
        {
            if (row == null)
                grid.SelectAllRows();
            else
                SelectRow(grid, row.Value);
            grid.ContextMenuStrip.Items[check ? "menuCheckSelectedRows" : "menuUncheckSelectedRows"].PerformClick();
        }

        /// <summary>
        /// Presses Ctrl+C on the control and gives the lines put on the clipboard.
        /// </summary>
        public static string[] CopyByKey(Control control)
        {
            Clipboard.Clear();
            Invoke(control, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.C));
            return Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Clicks the page's export menu item, answering its file dialog with a new file of the extension.
        /// </summary>
        public static string Export(BasePage page, string menu, string ext)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);
            using (ChooseFile(file))
                MenuItem(page, menu).PerformClick();
            return file;
        }

        public static object Cell(Microsoft.Office.Interop.Excel.Worksheet sheet, string cell)
        {
            return BaseExcel.GetRange(sheet, cell, cell).Value2;
        }

        /// <summary>
        /// Clicks Print with the page's print (and the other documents) going to a preview, and gives the pages printed.
        /// </summary>
        public static PreviewPageInfo[] Printed(BasePage page, params PrintDocument[] others)
        {
            var controller = new BoundedPreview();
            foreach (var doc in others)
                doc.PrintController = controller;
            page.ExtPrint.PrintController = controller;
            MenuItem(page, "menuPrint").PerformClick();
            return controller.GetPreviewPageInfo();
        }

        /// <summary>
        /// Clicks Print preview and tells whether the preview dialog was shown; closes it.
        /// </summary>
        public static bool Previewed(BasePage page)
        {
            var shown = false;
            using (Answer(f => { if (!(f is PrintPreviewDialog)) return false; Pump(500); shown = true; f.Close(); return true; }))
                MenuItem(page, "menuPrintPreview").PerformClick();
            return shown;
        }

        /// <summary>
        /// Calls the target's (maybe protected) method of the name that takes as many arguments.
        /// </summary>
        public static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                  .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        /// <summary>
        /// Runs the test with only the given pages in the start, and gives the start its own back after.
        /// </summary>
        public static void WithPages(Dictionary<eType, Func<BasePage>> pages, Action test)
        {
            var factories = new Dictionary<eType, Func<BasePage>>(Program.PageFactories);
            try
            {
                Program.PageFactories.Clear();
                foreach (var pair in pages)
                    Program.PageFactories.Add(pair.Key, pair.Value);
                test();
            }
            finally
            {
                Program.PageFactories.Clear();
                foreach (var pair in factories)
                    Program.PageFactories.Add(pair.Key, pair.Value);
            }
        }

        public static void WaitFor(Func<bool> done, int timeoutMs = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Answers the modal windows that open while a test runs: each tick offers every open window but
        /// the main one to the answer, until it says it is done.
        /// </summary>
        public static Timer Answer(Func<Form, bool> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm) && f.Visible).ToList())
                    if (answer(form))
                    {
                        timer.Stop();
                        return;
                    }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers the next form of type T once, with the controls of the form at hand.
        /// </summary>
        public static Timer Answer<T>(Action<T> answer) where T : Form
        {
            var done = false;
            return Answer(f =>
            {
                if (!(f is T) || done)
                    return done;
                done = true;
                answer((T)f);
                return true;
            });
        }

        /// <summary>
        /// Answers the next file dialog with the file.
        /// </summary>
        public static Timer ChooseFile(string path)
        {
            return Answer(form =>
            {
                var name = All(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (!form.GetType().FullName.Contains("DialogForm") || name == null)
                    return false;
                name.Text = path;
                All(form).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                return true;
            });
        }

        /// <summary>
        /// Closes the next message box and keeps its text.
        /// </summary>
        public static Timer CloseMessageBox(List<string> texts)
        {
            return Answer(form =>
            {
                if (!form.GetType().FullName.Contains("MessageBox"))
                    return false;
                texts.Add(string.Join("\n", All(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))) + "|" + form.Text);
                form.Close();
                return true;
            });
        }

        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (var d in All(c))
                    yield return d;
            }
        }

        public static T Find<T>(Control root, string name = null) where T : Control
        {
            return All(root).OfType<T>().First(c => name == null || c.Name == name);
        }

        public static ToolStripItem MenuItem(BasePage page, string name)
        {
            return page.DefaultPageMenuItems.Concat(page.DefaultPageMenuItems.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()))
                       .First(i => i.Name == name);
        }

        public static void Pump(int ms = 100)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }

    /// <summary>
    /// A preview that ends a print at its 20th page, so a print that would not end fails its test.
    /// </summary>
    internal class BoundedPreview : PreviewPrintController
    {
        public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
        {
            base.OnEndPage(document, e);
            e.Cancel |= GetPreviewPageInfo().Length >= 20;
        }
    }

    /// <summary>
    /// The tests of a page of type T: the start's form, the page and its grid; the form goes after each test.
    /// </summary>
    public abstract class PageTests<T> : IDisposable where T : BasePage
    {
        protected MainForm form;
        protected T page;
        protected GridEX grid;

        /// <summary>
        /// Shows the start on the pack and selects the page, once it has its count of items.
        /// </summary>
        protected void Open(int count)
        {
            form = new MainForm();
            form.Show();
            page = Ui.Loaded<T>(form, count);
            Ui.Find<ListBox>(form).SelectedItem = page;
            grid = Ui.Find<GridEX>(page);
        }

        public void Dispose()
        {
            form.Dispose();
        }
    }
    /// <summary>
    /// A page of plain items, standing for a page that cannot load here or that the start's own
    /// tests need: it keeps the items and checked marks it is given and hands the marks back.
    /// </summary>
    internal class ItemsPage<T> : BasePage
    {
        public List<T> Items = new List<T>();
        public List<int> Checked = new List<int>();

        public ItemsPage(eType type) : base(type) { }

        /// <summary>
        /// Drops the files through BasePage's Windows Forms handler.
        /// </summary>
        public void Drop(params string[] files)
        {
            var data = new DataObject(DataFormats.FileDrop, files);
            Page_DragDrop(this, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None));
        }

        protected override void InternalItemsDeserialize(IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            Items = ((IList<T>)items).ToList();
            Checked = typeChk == TypeChecked.CheckAll ? Enumerable.Range(1, Items.Count).ToList() : chkItems.ToList();
        }

        protected override bool InternalItemsSerialize(out IList cnvItems, out IList<int> chkItems, out TypeChecked typeChk)
        {
            cnvItems = new List<T>();
            chkItems = Checked;
            typeChk = TypeChecked.CheckGiven;
            return true;
        }

        protected override void InternalModifyToolStripItems() { }
        protected override ContextMenuStrip DefaultMenu { get { return null; } }
        protected override ToolStrip DefaultToolBar { get { return null; } }
        public override int Count { get { return Items.Count; } }
        public override int CountChecked { get { return Checked.Count; } }
        public override int CountSelected { get { return 0; } }
        public override IList<int> IndexChecked { get { return Checked; } }
        public override string FormatedTotalEntries { get { return LocalizedName; } }
    }
}
