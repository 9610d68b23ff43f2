/*
 * Declares the services section's hubs collection. Each hub is added with a "hub" element, and the
 * clear and remove element names are set to empty strings.
 */
using System.Configuration;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Configuration section declaring a hub
	/// </summary>
	public class ServicesConfigurationSection : ConfigurationSection
	{
		#region Properties
		/// <summary>
		/// Hub list
		/// </summary>
		[ConfigurationProperty("hubs", 
			IsDefaultCollection = false)]
        [ConfigurationCollectionAttribute(typeof(HubConfigurationElementCollection), 
			AddItemName = "hub",
			ClearItemsName = "",
			RemoveItemName = "")]
		public HubConfigurationElementCollection Hubs
		{
			get
			{
				// The stored property value is cast back to the declared collection type.
				return (HubConfigurationElementCollection)base["hubs"];
			}
		}
		#endregion
	}
}
