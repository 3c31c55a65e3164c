// Stand-in for the maker's MediaPlayerControl library, which can't be had here: a player bar that
// plays the item selected in its list view in a MediaElement.
using System;
using System.Windows;
using System.Windows.Controls;
using MediaSources;

namespace MediaPlayerControl
{
    /// <summary>
    /// Shows the selected item and plays it.
    /// </summary>
    public class MusicPlayer : UserControl
    {
        private readonly TextBlock m_label = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(5, 0, 5, 0) };
        private readonly Button m_playButton = new Button { Content = "\u25B6", MinWidth = 30, IsEnabled = false };
        private readonly MediaElement m_mediaElement = new MediaElement { LoadedBehavior = MediaState.Manual };
        private CoverListView.ItemView m_coverListView;

        /// <summary>
        /// Raised with IsBusy true while a file opens, and false once it plays or fails.
        /// </summary>
        public event EventHandler<SourceWorkingEventArgs> SourceWorking;

        /// <summary>
        /// Builds the bar and names its parts, so that FindName finds them.
        /// </summary>
        public MusicPlayer()
        {
            NameScope.SetNameScope(this, new NameScope());
            RegisterName("labelSelectedTextBlock", m_label);
            RegisterName("playButton", m_playButton);
            m_playButton.Click += (sender, e) => Play();
            m_mediaElement.MediaOpened += (sender, e) => OnSourceWorking(false);
            m_mediaElement.MediaFailed += (sender, e) => OnSourceWorking(false);
            StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal };
            bar.Children.Add(m_playButton);
            bar.Children.Add(m_label);
            // The element sits in a canvas, so the size that the tile gives it takes no room in the bar.
            Canvas holder = new Canvas();
            holder.Children.Add(m_mediaElement);
            bar.Children.Add(holder);
            Content = bar;
        }

        /// <summary>
        /// Gets the element that plays the media.
        /// </summary>
        public MediaElement MediaElement
        {
            get { return m_mediaElement; }
        }

        /// <summary>
        /// Gets or sets the list view whose selected item the player plays.
        /// </summary>
        public CoverListView.ItemView CoverListView
        {
            get
            {
                return m_coverListView;
            }
            set
            {
                if (m_coverListView != null)
                {
                    m_coverListView.SelectionChanged -= CoverListView_SelectionChanged;
                    m_coverListView.ItemLaunched -= CoverListView_ItemLaunched;
                }
                m_coverListView = value;
                if (m_coverListView != null)
                {
                    m_coverListView.SelectionChanged += CoverListView_SelectionChanged;
                    m_coverListView.ItemLaunched += CoverListView_ItemLaunched;
                }
            }
        }

        private void CoverListView_SelectionChanged(object sender, EventArgs e)
        {
            MediaData data = m_coverListView.SelectedItem;
            m_label.Text = data == null ? string.Empty : data.Title;
            m_playButton.IsEnabled = data != null;
        }

        private void CoverListView_ItemLaunched(object sender, EventArgs e)
        {
            Play();
        }

        /// <summary>
        /// Plays the list's selected item.
        /// </summary>
        private void Play()
        {
            MediaData data = m_coverListView == null ? null : m_coverListView.SelectedItem;
            if (data != null && !string.IsNullOrEmpty(data.File))
            {
                OnSourceWorking(true);
                m_label.Text = data.Title;
                m_mediaElement.Source = new Uri(data.File);
                m_mediaElement.Play();
            }
        }

        private void OnSourceWorking(bool isBusy)
        {
            if (SourceWorking != null)
            {
                SourceWorking(this, new SourceWorkingEventArgs { IsBusy = isBusy });
            }
        }
    }
}
