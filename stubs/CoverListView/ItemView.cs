// Stand-in for the maker's CoverListView control, which can't be had here: a plain list view of
// media items with columns, a search filter, sorting and the launch of an item.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MediaSources;

namespace CoverListView
{
    /// <summary>
    /// Lists media items in a grid view, or in a gallery when maximized.
    /// </summary>
    public class ItemView : UserControl, IMediaListView
    {
        private readonly ObservableCollection<MediaData> m_items = new ObservableCollection<MediaData>();
        private readonly ListView m_list = new ListView();
        private readonly GridView m_gridView = new GridView();
        private readonly ICollectionView m_view;
        private string m_search;

        /// <summary>
        /// Raised when the selected item changes.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raised when an item is launched, by LaunchItem or a double click.
        /// </summary>
        public event EventHandler ItemLaunched;

        /// <summary>
        /// Creates the list view over the item collection.
        /// </summary>
        public ItemView()
        {
            m_view = CollectionViewSource.GetDefaultView(m_items);
            m_list.ItemsSource = m_view;
            m_list.View = m_gridView;
            m_list.SelectionMode = SelectionMode.Single;
            m_list.SelectionChanged += (sender, e) => Raise(SelectionChanged);
            m_list.MouseDoubleClick += (sender, e) => Raise(ItemLaunched);
            Content = m_list;
        }

        public string LastSortedColumn { get; private set; }

        public string LastSortedDirection { get; private set; }

        public bool CurrentViewIsPlaylist { get; set; }

        /// <summary>
        /// Gets the selected item, or null.
        /// </summary>
        public MediaData SelectedItem
        {
            get { return m_list.SelectedItem as MediaData; }
        }

        /// <summary>
        /// Remembers the column that the list is sorted by, and sorts by it.
        /// </summary>
        public void SetLastSortedColumn(string key, string column)
        {
            LastSortedColumn = column;
            UpdateIndexes();
        }

        /// <summary>
        /// Remembers the direction of the sort (Ascending or Descending), and sorts that way.
        /// </summary>
        public void SetLastSortedDirection(string key, string direction)
        {
            LastSortedDirection = direction;
            UpdateIndexes();
        }

        public bool IsMouseInsideCoverFlow(MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(this);
            return point.X >= 0 && point.Y >= 0 && point.X < ActualWidth && point.Y < ActualHeight;
        }

        public void SetFocusOnCoverFlow()
        {
            m_list.Focus();
        }

        /// <summary>
        /// Shows the items as a gallery of album art and titles.
        /// </summary>
        public void MaximizeListView()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding("ImageFile"));
            image.SetValue(WidthProperty, 96.0);
            image.SetValue(HeightProperty, 96.0);
            FrameworkElementFactory title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new Binding("Title"));
            panel.AppendChild(image);
            panel.AppendChild(title);
            m_list.View = null;
            m_list.ItemTemplate = new DataTemplate { VisualTree = panel };
            m_list.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            ScrollViewer.SetHorizontalScrollBarVisibility(m_list, ScrollBarVisibility.Disabled);
        }

        /// <summary>
        /// Shows the items in columns again.
        /// </summary>
        public void RestoreListView()
        {
            m_list.ClearValue(ItemsControl.ItemTemplateProperty);
            m_list.ClearValue(ItemsControl.ItemsPanelProperty);
            m_list.ClearValue(ScrollViewer.HorizontalScrollBarVisibilityProperty);
            m_list.View = m_gridView;
        }

        public void ClearAllItems()
        {
            m_items.Clear();
        }

        public void RemoveAllColumns()
        {
            m_gridView.Columns.Clear();
        }

        /// <summary>
        /// Adds a column whose button plays the item of its row; this stand-in does not use the flag.
        /// </summary>
        public void AddPlayButtonColumnToView(int width, bool flag)
        {
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentProperty, "\u25B6");
            button.AddHandler(Button.ClickEvent, new RoutedEventHandler((sender, e) =>
            {
                m_list.SelectedItem = ((FrameworkElement)sender).DataContext;
                Raise(ItemLaunched);
            }));
            m_gridView.Columns.Add(new GridViewColumn { Width = width, CellTemplate = new DataTemplate { VisualTree = button } });
        }

        /// <summary>
        /// Adds a column that shows the MediaData property of that name.
        /// </summary>
        public void AddColumnToView(string name, int width)
        {
            m_gridView.Columns.Add(new GridViewColumn { Header = name, Width = width, DisplayMemberBinding = new Binding(name) });
        }

        /// <summary>
        /// Adds the item, or puts it in place of the row that holds the same file.
        /// </summary>
        public void AddItemToView(MediaData data)
        {
            if (data != null)
            {
                MediaData row = m_items.FirstOrDefault(item => string.Equals(item.File, data.File, StringComparison.OrdinalIgnoreCase));
                if (row == null)
                {
                    m_items.Add(data);
                }
                else
                {
                    m_items[m_items.IndexOf(row)] = data;
                }
            }
        }

        /// <summary>
        /// Shows only the items whose title, artist, album or genre holds the text.
        /// </summary>
        public void SetSearch(string text)
        {
            m_search = text;
            m_view.Filter = item => Matches(item as MediaData);
        }

        public void ClearSearch()
        {
            m_search = null;
            m_view.Filter = null;
        }

        /// <summary>
        /// Selects the item at that place in the view and launches it.
        /// </summary>
        public void LaunchItem(int index)
        {
            if (index >= 0 && index < m_list.Items.Count)
            {
                m_list.SelectedIndex = index;
                Raise(ItemLaunched);
            }
        }

        /// <summary>
        /// Sorts the view again, by the last sorted column unless it shows a playlist in its own order.
        /// </summary>
        public void UpdateIndexes()
        {
            using (m_view.DeferRefresh())
            {
                m_view.SortDescriptions.Clear();
                if (!CurrentViewIsPlaylist && !string.IsNullOrEmpty(LastSortedColumn))
                {
                    m_view.SortDescriptions.Add(new SortDescription(LastSortedColumn,
                        LastSortedDirection == "Descending" ? ListSortDirection.Descending : ListSortDirection.Ascending));
                }
            }
        }

        private bool Matches(MediaData data)
        {
            if (data == null || string.IsNullOrEmpty(m_search))
            {
                return data != null;
            }
            CompareInfo compare = CultureInfo.CurrentCulture.CompareInfo;
            foreach (string value in new[] { data.Title, data.Artist, data.Album, data.Genre })
            {
                if (value != null && compare.IndexOf(value, m_search, CompareOptions.IgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
