#region Using directives

using System.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Configuration du service de gestion de ruche.
	/// </summary>
	public class HubConfigurationSection : ConfigurationSection
	{
		#region Propriétés

		/// <summary>
		/// Entries are added with "register", removed with "unregister" and reset with "clear"
		/// inside the services element.
		/// </summary>
		[ConfigurationProperty("services")]
		[ConfigurationCollection(typeof(HubConfigurationServiceCollection), AddItemName = "register", ClearItemsName = "clear", RemoveItemName = "unregister")]
		public HubConfigurationServiceCollection Services
		{
			get { return (HubConfigurationServiceCollection)this["services"]; }
		}

		/// <summary>
		/// Nom du répertoire contenant les assembly de services.
		/// </summary>
		[ConfigurationProperty("servicesPath", DefaultValue = "")]
		public string ServicesPath
		{
			// The empty default makes the configurator fall back to the application directory.
			get { return (string)this["servicesPath"]; }
			set { this["servicesPath"] = value; }
		}

		#endregion
	}
}
