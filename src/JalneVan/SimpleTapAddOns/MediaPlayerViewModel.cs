/*
 * Small data types for media sources and playlists: SourceData wraps one IMediaSource,
 * MediaSourceComparer orders SourceData items by their source's Rank in a direction fixed at
 * construction, and PlaylistData pairs a display name with an untyped payload.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MediaSources;
using System.Windows.Controls.Primitives;
using System.Media;
using CoverListView;
using JalneVan.SimpleTapAddOns.Model;
using Microsoft.WindowsAPICodePack.Shell;
using JalneVan.SimpleTapAddOns.ViewModel;
using Evritra.SimpleTapAddOns.Properties;

namespace JalneVan.SimpleTapAddOns
{
    class SourceData
    {
        public IMediaSource Source { get; set; }
    }

    internal class MediaSourceComparer : IComparer<SourceData>
    {
        private bool _sortDescending;

        public MediaSourceComparer(bool descending)
        {
            _sortDescending = descending;
        }

        public int Compare(SourceData x, SourceData y)
        {
            // Descending swaps the operands, so ranks 3 and 5 compare as positive and 5 sorts
            // first; a null item or Source throws.
            if (_sortDescending)
                return y.Source.Rank.CompareTo(x.Source.Rank);
            else
                return x.Source.Rank.CompareTo(y.Source.Rank);
        }
    }

    public class PlaylistData
    {
        public string Name { get; set; }
        public Object Data { get; set; }
    }

    
}
