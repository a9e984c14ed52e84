using System;
using System.Collections.Generic;

namespace WinForm
{
    /// <summary>
    /// The files dragged onto a page, whether they come from Windows Forms, from WPF or from a paste.
    /// </summary>
    public class ExDragEventsArgs : EventArgs
    {
        private readonly Action _acceptCopy;

        public ExDragEventsArgs(System.Windows.Forms.DragEventArgs e)
        {
            Files = e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop) as string[] ?? new string[0];
            _acceptCopy = () => e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        public ExDragEventsArgs(System.Windows.DragEventArgs e)
        {
            Files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[] ?? new string[0];
            _acceptCopy = () => e.Effects = System.Windows.DragDropEffects.Copy;
        }

        public ExDragEventsArgs(IList<string> files)
        {
            Files = files;
            _acceptCopy = () => { };
        }

        /// <summary>
        /// The full names of the dragged files.
        /// </summary>
        public IList<string> Files { get; private set; }

        /// <summary>
        /// Lets the drop go on as a copy of the files.
        /// </summary>
        public void AcceptCopy()
        {
            _acceptCopy();
        }
    }
}
