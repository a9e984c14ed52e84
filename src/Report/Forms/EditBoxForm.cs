/*
 * Builds a resizable dialog around a single multi-line text box. The caller reads m_TextBox after
 * the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Pages.Report.Forms
{
    /// <summary>
    /// A larger box to edit (or, read-only, to read) a field's text, on several lines.
    /// </summary>
    public class EditBoxForm : Form
    {
        public TextBox m_TextBox;

        public EditBoxForm(string text, bool readOnly)
        {
            // In read-only mode the OK button is disabled, so the text box cannot be confirmed.
            // Both buttons are anchored bottom-right so they follow the corner when the dialog is
            // resized.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(216, 236), Enabled = !readOnly };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(297, 236) };
            // AcceptsReturn lets Enter start a new line instead of pressing OK. Anchoring on all
            // sides makes the box grow with the dialog.
            m_TextBox = new TextBox
            {
                Multiline = true,
                AcceptsReturn = true,
                ScrollBars = ScrollBars.Vertical,
                ReadOnly = readOnly,
                Text = text,
                Location = new Point(8, 8),
                Size = new Size(364, 220),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Text = ContentManager.Configuration.AppConfig.Title;
            ClientSize = new Size(380, 267);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { m_TextBox, ok, cancel });
        }
    }
}
