/*
 * Wraps a list item with its row state. Every change to IsChecked or IsSelected raises
 * PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace Wpf.Other
{
    public interface IIsChecked
    {
        bool IsChecked { get; set; }
    }

    public interface IIndex
    {
        int Index { get; }
    }

    /// <summary>
    /// One item of a page's list with its row state: checked, selected, and its 1-based index.
    /// </summary>
    public class Aggregated<T> : IIsChecked, IIndex, INotifyPropertyChanged
    {
        private bool _IsChecked;
        private bool _IsSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Item { get; set; }

        /// <summary>
        /// The 1-based position, set by whoever fills the list.
        /// </summary>
        public int Index { get; set; }

        public bool IsChecked
        {
            get { return _IsChecked; }
            // The event is raised on every set, even when the value does not change.
            set { _IsChecked = value; OnPropertyChanged("IsChecked"); }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; OnPropertyChanged("IsSelected"); }
        }

        private void OnPropertyChanged(string name)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
