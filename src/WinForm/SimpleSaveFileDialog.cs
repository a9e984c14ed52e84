/*
 * Wraps a SaveFileDialog and reopens it until the chosen file can be opened for writing or the
 * user cancels.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WinForm
{
    /// <summary>
    /// A save file dialog that refuses a file that cannot be written, with the given message.
    /// </summary>
    public class SimpleSaveFileDialog
    {
        /// <summary>
        /// RestoreDirectory puts the current directory back after the dialog closes, and
        /// AddExtension appends the chosen filter's extension to a bare name.
        /// </summary>
        private readonly SaveFileDialog _Dialog = new SaveFileDialog { RestoreDirectory = true, AddExtension = true };

        public string Title { get { return _Dialog.Title; } set { _Dialog.Title = value; } }
        public string Filter { get { return _Dialog.Filter; } set { _Dialog.Filter = value; } }
        public int FilterIndex { get { return _Dialog.FilterIndex; } set { _Dialog.FilterIndex = value; } }
        public string FileName { get { return _Dialog.FileName; } set { _Dialog.FileName = value; } }
        public string MsgBoxMessage { get; set; }
        public string MsgBoxTitle { get; set; }

        public DialogResult ShowDialog()
        {
            DialogResult result;
            // After each OK whose file fails the write test, a warning is shown and the dialog
            // opens again. Any result other than OK ends the loop.
            while ((result = _Dialog.ShowDialog()) == DialogResult.OK && !CanWrite(_Dialog.FileName))
                MessageBox.Show(MsgBoxMessage, MsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return result;
        }

        private static bool CanWrite(string fileName)
        {
            try
            {
                // A file that does not exist is created empty by this test. Any exception counts
                // as not writable.
                using (new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                { }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
