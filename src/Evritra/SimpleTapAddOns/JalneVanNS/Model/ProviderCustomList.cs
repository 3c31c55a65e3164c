using System.Collections.Generic;
using Evritra.SimpleTapAddOns.JalneVanNS.ViewModel;

namespace Evritra.SimpleTapAddOns.JalneVanNS.Model
{
    /// <summary>
    /// Provider Custom List class
    /// </summary>
    public class ProviderCustomList
    {
        /// <summary>
        /// Initializes a new instance of the ProviderCustomList class
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">TilebaseViewModel</param>
        public ProviderCustomList(string key, AggregateTileBaseViewModel value)
        {
            // Key is one of the view model name constants. Lookups match it with ordinal,
            // case-sensitive equality, and the first match wins.
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets tilebase view model value
        /// </summary>
        public AggregateTileBaseViewModel Value { get; set; }
    }
}
