using JalneVan.SimpleTapAddOns.ViewModel;

namespace JalneVan.SimpleTapAddOns.Model
{
    /// <summary>
	/// list item pairing a key with a tile view model
	/// </summary>
	public class ProviderCustomList
	{
        /// <summary>
        /// Neither argument is checked; a null value is stored as given.
        /// </summary>
        public ProviderCustomList(string key, AggregateTileBaseViewModel value)
		{
            Key = key;
            Value = value;
		}

        public string Key { get; set; }

        public AggregateTileBaseViewModel Value { get; set; }

	}


}
