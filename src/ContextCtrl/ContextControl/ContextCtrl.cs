using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Behaviours;
using Parser.Context;
using Wpf.Other;

namespace ContextCtrl.ContextControl
{
    /// <summary>
    /// The message list of the e-mail and MMS pages: a grid with a check box column and a column for
    /// each of DynamicColumns, bound to its property path. Row selection follows the items' IsSelected.
    /// </summary>
    public class ContextCtrl : UserControl
    {
        private readonly DataGrid _Grid = new DataGrid
        {
            AutoGenerateColumns = false,
            CanUserAddRows = false,
            CanUserDeleteRows = false,
            HeadersVisibility = DataGridHeadersVisibility.Column,
            SelectionUnit = DataGridSelectionUnit.FullRow,
        };
        private ObservableCollection<ColumnDescriptor> _DynamicColumns;

        /// <summary>
        /// Raised when a row's check box is checked or unchecked.
        /// </summary>
        public event RoutedEventHandler CheckedChanged;

        /// <summary>
        /// Raised when the selected rows change.
        /// </summary>
        public event RoutedEventHandler SelectionChanged;

        public ContextCtrl()
        {
            var rowStyle = new Style(typeof(DataGridRow));
            rowStyle.Setters.Add(new Setter(DataGridRow.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            _Grid.RowStyle = rowStyle;
            // Rows out of view have no container to bind, so the grid's own selection is copied too.
            _Grid.SelectionChanged += (sender, e) =>
            {
                foreach (Aggregated<MMsDataInfo> item in e.AddedItems)
                    item.IsSelected = true;
                foreach (Aggregated<MMsDataInfo> item in e.RemovedItems)
                    item.IsSelected = false;
                if (SelectionChanged != null)
                    SelectionChanged(this, e);
            };
            RoutedEventHandler check = (sender, e) => { if (CheckedChanged != null) CheckedChanged(this, e); };
            _Grid.AddHandler(ToggleButton.CheckedEvent, check);
            _Grid.AddHandler(ToggleButton.UncheckedEvent, check);
            Content = _Grid;
        }

        public ObservableCollection<Aggregated<MMsDataInfo>> ItemsSource
        {
            get { return (ObservableCollection<Aggregated<MMsDataInfo>>)_Grid.ItemsSource; }
            set { _Grid.ItemsSource = value; }
        }

        /// <summary>
        /// The columns after the check box column; none while null.
        /// </summary>
        public ObservableCollection<ColumnDescriptor> DynamicColumns
        {
            get { return _DynamicColumns; }
            set
            {
                _DynamicColumns = value;
                _Grid.Columns.Clear();
                if (value == null)
                    return;
                var box = new FrameworkElementFactory(typeof(CheckBox));
                box.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                box.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
                _Grid.Columns.Add(new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = box } });
                foreach (var column in value)
                    _Grid.Columns.Add(new DataGridTextColumn { Header = column.Header, Binding = new Binding(column.Property), IsReadOnly = true });
            }
        }
    }
}
