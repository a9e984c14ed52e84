using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => !(f is Pages.MainForm) && f.Visible).ToList())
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

        public static ToolStripItem MenuItem(Pages.Base.BasePage page, string name)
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
}
