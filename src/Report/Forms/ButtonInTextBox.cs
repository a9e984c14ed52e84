/*
 * A text box paired with a small "..." button that opens EditBoxForm to view or edit the text in a
 * larger dialog. The button sits on the given panel beside the box rather than inside it, so both
 * must use that panel's coordinates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Localization.Properties; 

namespace Pages.Report.Forms
{
    class ButtonInTextBox : TextBox
    {
        public Button m_Button = new Button();

        /// <summary>
        /// Only the button is added to the panel; the caller adds the text box itself.
        /// </summary>
        public ButtonInTextBox(Panel _Panel, Point _TextBoxLocation, Size _TextBoxSize, bool _Anchor, bool _ReadOnly)
        {
            this.AutoSize = false;
            this.Size = _TextBoxSize;
            this.ReadOnly = _ReadOnly;
            this.BackColor = Color.White;
            this.Location = _TextBoxLocation;

            m_Button = new Button();
            m_Button.Size = new Size(18, this.Size.Height - 2);
            // Right-aligns the button inside the box border: a box at (10,20) sized 200x22 gives
            // an 18x20 button at (191,21).
            m_Button.Location = new Point(this.Location.X + this.Size.Width - m_Button.Size.Width - 1, this.Location.Y + 1);
            m_Button.Text = "...";
            m_Button.FlatStyle = FlatStyle.System;
            m_Button.Click += new System.EventHandler(OnButton_Click);

            if (_Anchor)
            {
                this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                m_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            }

            _Panel.Controls.Add(m_Button);
        }

        private void OnButton_Click(object sender, EventArgs e)
        {
            EditBoxForm m_EditForm = new EditBoxForm(this.Text, this.ReadOnly);
            DialogResult Result = m_EditForm.ShowDialog();

            // Read-only boxes and cancelled dialogs leave the text unchanged; ModifiedChanged
            // fires only when the edited text differs, and before Text is assigned.
            if (!this.ReadOnly && DialogResult.OK == Result)
            {
                if (String.Compare(this.Text, m_EditForm.m_TextBox.Text) != 0)
                {
                    OnModifiedChanged(EventArgs.Empty);
                }
                this.Text = m_EditForm.m_TextBox.Text;
            }
            m_EditForm.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Button.Click -= new System.EventHandler(OnButton_Click);
            }
            base.Dispose(disposing);
        }
    }
}
