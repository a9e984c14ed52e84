using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ContentManager.Configuration.GlobalTypes;
using Parser.Media;
using Wpf.Other;

namespace MediaCtrl.MediaControl
{
    /// <summary>
    /// The views of the media list; the values are the Tags of the pages' view menu items.
    /// </summary>
    public enum ViewMode
    {
        Details = 0,
        Thumbnails = 1,
    }

    /// <summary>
    /// The media pages' list of files (WPF, built in code): a details view with each file's check
    /// mark, name, size and date, and a thumbnails view (the picture for images, the file's icon
    /// otherwise). The check mark and the selection live in the Aggregated items.
    /// </summary>
    public class MediaCtrl : UserControl
    {
        private readonly ListView _List = new ListView { SelectionMode = SelectionMode.Extended };
        private readonly GridView _Details = new GridView();
        private readonly DataTemplate _Thumbnail = new DataTemplate();
        private readonly ItemsPanelTemplate _Wrap = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        private ViewMode _ViewMode;

        /// <summary>
        /// Raised when the user checks or unchecks a file.
        /// </summary>
        public event RoutedEventHandler CheckedChanged;

        /// <summary>
        /// Raised when the selected files change.
        /// </summary>
        public event RoutedEventHandler SelectionChanged;

        public MediaCtrl()
        {
            _Details.Columns.Add(new GridViewColumn { CellTemplate = new DataTemplate { VisualTree = MakeCheckBox(null) } });
            AddColumn(Localization.Properties.Resources.g_strName, "Item.Fi.Name", null, 240);
            AddColumn("Size", "Item.Fi.Length", "{0:N0}", 100);
            AddColumn(Localization.Properties.Resources.g_strDateModified, "Item.Fi.LastWriteTime", "{0:g}", 150);

            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(WidthProperty, 120.0);
            panel.SetValue(MarginProperty, new Thickness(4));
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(HeightProperty, 96.0);
            image.SetBinding(Image.SourceProperty, new Binding("Item") { Converter = new ThumbnailConverter(this) });
            panel.AppendChild(image);
            panel.AppendChild(MakeCheckBox("Item.Fi.Name"));
            _Thumbnail.VisualTree = panel;

            // The rows' selection is bound to the items, and all rows are made, so that the
            // items of rows out of sight are selected too.
            var style = new Style(typeof(ListViewItem));
            style.Setters.Add(new Setter(ListBoxItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            _List.ItemContainerStyle = style;
            VirtualizingPanel.SetIsVirtualizing(_List, false);
            _List.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
            Content = _List;
            ViewMode = ViewMode.Details;
        }

        /// <summary>
        /// The files shown, each with its check mark, selection and index.
        /// </summary>
        public ObservableCollection<Aggregated<MediaFile>> ItemsSource
        {
            get { return (ObservableCollection<Aggregated<MediaFile>>)_List.ItemsSource; }
            set { _List.ItemsSource = value; }
        }

        /// <summary>
        /// The page type whose files are shown; the thumbnails of images are the pictures.
        /// </summary>
        public eType Type { get; set; }

        public ViewMode ViewMode
        {
            get { return _ViewMode; }
            set
            {
                _ViewMode = value;
                if (value == ViewMode.Details)
                {
                    _List.ClearValue(ItemsControl.ItemTemplateProperty);
                    _List.ClearValue(ItemsControl.ItemsPanelProperty);
                    _List.View = _Details;
                }
                else
                {
                    _List.View = null;
                    _List.ItemTemplate = _Thumbnail;
                    _List.ItemsPanel = _Wrap;
                }
                ScrollViewer.SetHorizontalScrollBarVisibility(_List, value == ViewMode.Details ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled);
            }
        }

        private void AddColumn(string header, string path, string format, double width)
        {
            _Details.Columns.Add(new GridViewColumn { Header = header, Width = width, DisplayMemberBinding = new Binding(path) { StringFormat = format } });
        }

        /// <summary>
        /// A check box bound to the item's check mark, with the text at the path as its content.
        /// </summary>
        private FrameworkElementFactory MakeCheckBox(string contentPath)
        {
            var check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay });
            if (contentPath != null)
                check.SetBinding(ContentControl.ContentProperty, new Binding(contentPath));
            check.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => { if (CheckedChanged != null) CheckedChanged(this, e); }));
            return check;
        }

        /// <summary>
        /// A picture of at most 96 pixels for an image file (read at once, so that the file stays
        /// free to be deleted), the file's icon for the others; none for a file that cannot be read.
        /// </summary>
        private ImageSource Thumbnail(MediaFile file)
        {
            try
            {
                if (Type == eType.IMAGE)
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.DecodePixelHeight = 96;
                    image.UriSource = new Uri(file.FullName);
                    image.EndInit();
                    return image;
                }
                using (var icon = System.Drawing.Icon.ExtractAssociatedIcon(file.FullName))
                    return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception)
            {
                return null;
            }
        }

        private class ThumbnailConverter : IValueConverter
        {
            private readonly MediaCtrl _Owner;

            public ThumbnailConverter(MediaCtrl owner)
            {
                _Owner = owner;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value is MediaFile ? _Owner.Thumbnail((MediaFile)value) : null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
