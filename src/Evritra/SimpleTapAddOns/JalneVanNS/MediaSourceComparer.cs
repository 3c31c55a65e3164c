using System;
using System.Collections.Generic;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    /// <summary>
    /// Media source
    /// </summary>
        internal class SourceData
    {
        /// <summary>
        /// Rank on this source is the only key MediaSourceComparer sorts by.
        /// </summary>
        public MediaSources.IMediaSource Source { get; set; }
    }

    /// <summary>
    /// The MediaSourceComparer class implents IComparer interface to compare source data object objects by rank
    /// </summary>
    internal class MediaSourceComparer : IComparer<SourceData>
    {
        /// <summary>
        /// Zero means equal ranks. Compare also returns it when a comparison throws.
        /// </summary>
        private const int IntCompareRank = 0;

        /// <summary>
        /// Descending order Flag
        /// </summary>
        private bool m_sortDescending;

        /// <summary>
        /// Initializes a new instance of the MediaSourceComparer class
        /// </summary>
        /// <param name="descending">Input boolean value</param>
        public MediaSourceComparer(bool descending)
        {
            m_sortDescending = descending;
        }

        /// <summary>
        /// Compare source data based on the rank
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <returns>return 0 if both x and y objects are NULL</returns>
        public int Compare(SourceData x, SourceData y)
        {
            int returnvalue = IntCompareRank;

            try
            {
                // Descending swaps the operands, so ranks 3 and 5 sort as 5 then 3.
                if (m_sortDescending)
                {
                    returnvalue = y.Source.Rank.CompareTo(x.Source.Rank);
                }
                else
                {
                    returnvalue = x.Source.Rank.CompareTo(y.Source.Rank);
                }
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }

            return returnvalue;
        }
    }

    /// <summary>
    /// The PlaylistData class implements two properties Name and Data
    /// </summary>
    public class PlaylistData
    {
        /// <summary>
        /// Gets or sets playlist name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets data of type object
        /// </summary>
        public object Data { get; set; }
    }
}
