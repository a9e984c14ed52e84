using System.Drawing;
using System.Windows.Forms;

namespace Pages.Calendar
{
    /// <summary>
    /// Asks whether an action on an occurrence of a recurring appointment is meant for that occurrence
    /// only or for the whole series.
    /// </summary>
    public class RecurrenceOptionDialog : Form
    {
        private readonly Label question = new Label { Location = new Point(12, 12), Size = new Size(316, 48) };
        private readonly RadioButton occurrence = new RadioButton { Name = "occurrence", Location = new Point(24, 64), Size = new Size(300, 22), Checked = true };
        private readonly RadioButton series = new RadioButton { Name = "series", Location = new Point(24, 88), Size = new Size(300, 22) };

        public RecurrenceOptionDialog()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, 120), Size = new Size(75, 23) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, 120), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { question, occurrence, series, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(340, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ContentManager.Configuration.AppConfig.Title;
        }

        /// <summary>
        /// Whether the user chose the series.
        /// </summary>
        public bool ApplyToTheSeries
        {
            get { return series.Checked; }
        }

        /// <summary>
        /// Asks about the appointment named subject, for opening it or (delete) for deleting it.
        /// </summary>
        public DialogResult ShowRecurrenceOptionDialog(string subject, bool delete)
        {
            string action = delete ? "delete" : "open";
            question.Text = string.Format("\"{0}\" is a recurring appointment. Do you want to {1} only this occurrence or the series?", subject, action);
            occurrence.Text = string.Format("{0} this occurrence.", delete ? "Delete" : "Open");
            series.Text = string.Format("{0} the series.", delete ? "Delete" : "Open");
            return ShowDialog();
        }
    }
}
