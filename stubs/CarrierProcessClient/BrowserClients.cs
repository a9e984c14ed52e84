// Stand-in for CarrierProcessClient, the client of the out-of-process browser that shows and prints the
// backup report (a renderer in a process of its own, not rebuilt here). The browser is a read-only text
// box put in the control the client is attached to, which shows the text of the HTML file it is given;
// the calls may come from any thread.
using System;
using System.IO;
using System.Windows.Forms;

namespace CarrierProcessClient
{
    public abstract class BrowserClient : IDisposable
    {
        protected TextBox _View;

        public void Attach(Control parent)
        {
            _View = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Size = parent.ClientSize };
            parent.Controls.Add(_View);
            _View.BringToFront();
        }

        public void MoveWindow(int width, int height)
        {
            Run(() => _View.Size = new System.Drawing.Size(width, height));
        }

        public void Dispose()
        {
            Run(() => _View.Dispose());
        }

        protected void Show(string file)
        {
            var text = File.ReadAllText(file);
            Run(() => _View.Text = text);
        }

        protected void Run(Action action)
        {
            if (_View.InvokeRequired)
                _View.Invoke(action);
            else
                action();
        }
    }

    /// <summary>
    /// The browser that shows the report; it only shows the file it is sent to.
    /// </summary>
    public class RestrictiveWebBrowserClient : BrowserClient
    {
        public void Navigate(string file)
        {
            Show(file);
        }

        /// <summary>
        /// False: the stand-in has loaded the file by the time Navigate returns.
        /// </summary>
        public bool IsBusy()
        {
            return false;
        }
    }

    /// <summary>
    /// The browser that prints the report; Print and Preview show the file to print.
    /// </summary>
    public class PrintWebBrowserClient : BrowserClient
    {
        public void SetVisible(bool visible)
        {
            Run(() => _View.Visible = visible);
        }

        public void Print(string file)
        {
            Show(file);
        }

        public void Preview(string file)
        {
            Show(file);
        }
    }
}
