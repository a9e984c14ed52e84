using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WinForm
{
    /// <summary>
    /// A modal "please wait" box that a worker thread closes with CloseIt when its work is done,
    /// even when it gets there before the box is shown.
    /// </summary>
    public class WaitForm : Form
    {
        private static readonly object sync = new object();
        private static WaitForm current;
        private static bool closeRequested;
        private readonly Label _Label;

        public WaitForm()
        {
            _Label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(_Label);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 80);
            lock (sync)
            {
                current = this;
                closeRequested = false;
            }
        }

        public string Message
        {
            set { _Label.Text = Text = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            lock (sync)
            {
                if (closeRequested)
                    Close();
            }
        }

        /// <summary>
        /// Closes the box that is waiting, from any thread.
        /// </summary>
        public static void CloseIt()
        {
            lock (sync)
            {
                closeRequested = true;
                var form = current;
                if (form != null && form.IsHandleCreated && form.Visible)
                    form.BeginInvoke(new Action(form.Close));
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (sync)
            {
                if (current == this)
                    current = null;
            }
            base.Dispose(disposing);
        }
    }
}
