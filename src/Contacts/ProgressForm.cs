/*
 * Shows a borderless progress dialog whose picture box is repainted as a percentage bar on each
 * tick of a 125 ms timer. The constructor taking a label builds the controls and sets the
 * operation name, and showing the form starts the timer. Pressing Cancel sets a flag that the
 * close handler turns into the dialog result before disposing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Logger;

namespace Pages.Contacts
{
    public class ProgressForm : Form
    {

        private static readonly Font m_ProgressFont = new Font("Arial", 14F, FontStyle.Bold);
        private IContainer components;
        internal Button btnCancel;
        internal Timer m_ProgressTimer;
        internal PictureBox m_ProgressPictureBox;
        internal Label m_OpNameLabel;
        /// <summary>
        /// Set only by the Cancel button and read on close to choose Cancel over OK.
        /// </summary>
        private bool bCancel;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            btnCancel = new Button();
            m_ProgressTimer = new Timer(components);
            m_ProgressPictureBox = new PictureBox();
            m_OpNameLabel = new Label();
            ((ISupportInitialize)m_ProgressPictureBox).BeginInit();
            SuspendLayout();
            //
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.Click += btnCancel_Click;
            //
            // m_ProgressTimer
            //
            m_ProgressTimer.Enabled = true;
            m_ProgressTimer.Interval = 125;
            m_ProgressTimer.Tick += OnTimerTick;
            //
            // m_ProgressPictureBox
            //
            m_ProgressPictureBox.BackColor = Color.White;
            m_ProgressPictureBox.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(m_ProgressPictureBox, "m_ProgressPictureBox");
            m_ProgressPictureBox.Name = "m_ProgressPictureBox";
            m_ProgressPictureBox.TabStop = false;
            //
            // m_OpNameLabel
            //
            resources.ApplyResources(m_OpNameLabel, "m_OpNameLabel");
            m_OpNameLabel.Name = "m_OpNameLabel";
            //
            // ProgressForm
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ControlBox = false;
            Controls.Add(btnCancel);
            Controls.Add(m_ProgressPictureBox);
            Controls.Add(m_OpNameLabel);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProgressForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Shown += OnFormShown;
            FormClosed += form_OnClose;
            ((ISupportInitialize)m_ProgressPictureBox).EndInit();
            ResumeLayout(false);
        }

        public ProgressForm()
        {
        }

        public ProgressForm(string _strLabel)
        {
            InitializeComponent();
            m_OpNameLabel.Text = _strLabel;
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            m_ProgressTimer.Start();
        }

        private void form_OnClose(object sender, FormClosedEventArgs e)
        {
            DialogResult = bCancel ? DialogResult.Cancel : DialogResult.OK;
            Dispose();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Cursor = Cursors.Arrow;
            bCancel = true;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            int iProgress = 0;
            try
            {
                var graphics = m_ProgressPictureBox.CreateGraphics();
                // The bar width is the given percentage of the box width, so 50 on a 200-pixel box
                // gives 100 pixels of blue; the remainder is painted white so a shrinking bar
                // leaves no trace.
                var first = new RectangleF(0.0F, 0.0F, (float)(m_ProgressPictureBox.Width * iProgress / 100.0), m_ProgressPictureBox.Height);
                var recArea = new RectangleF(first.Width, 0.0F, m_ProgressPictureBox.Width - first.Width, m_ProgressPictureBox.Height);
                graphics.FillRectangle(Brushes.White, recArea);
                graphics.FillRectangle(Brushes.Blue, first);
                string text = $"{iProgress}%";
                graphics.DrawString(text, m_ProgressFont, Brushes.Black, m_ProgressPictureBox.Width / 2 - 17, 2f);
                graphics.Dispose();
            }
            catch (Exception ex)
            {
                // A drawing failure is logged and ends the dialog rather than repeating on every
                // tick.
                Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace, new object[0]);
                Close();
            }
        }
    }
}
