#region Using directives

using System.Configuration;
using System.Diagnostics;

using Ixriren.Framework.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Log source configuration element
	/// </summary>
	public class LogSourceConfigurationElement : NamedConfigurationElement
	{
		#region Propriétés

		/// <summary>
		/// Gets a value indicating whether this <see cref="LogSourceConfigurationElement"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		[ConfigurationProperty("enabled")]
		public bool Enabled
		{
			// No default is declared, so a missing attribute reads as false.
			get { return (bool)this["enabled"]; }
			set { this["enabled"] = value; }
		}

		/// <summary>
		/// Gets the categories.
		/// </summary>
		[ConfigurationProperty("categories", DefaultValue = "")]
		public string Categories
		{
			get { return (string)this["categories"]; }
			set { this["categories"] = value; }
		}

		/// <summary>
		/// Gets the log level.
		/// </summary>
		[ConfigurationProperty("level")]
		public TraceLevel Level
		{
			// No default is declared, so a missing attribute reads as TraceLevel.Off.
			get { return (TraceLevel)this["level"]; }
			set { this["level"] = value; }
		}

		/// <summary>
		/// Gets the collection of lisenters for <see cref="LogSourceConfigurationElement"/>.
		/// </summary>
		[ConfigurationProperty("listeners")]
		[ConfigurationCollection(typeof(LogListenerConfigurationCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
		public LogListenerConfigurationCollection Listeners
		{
			// Listeners accept "add" and also "mail" entries, as handled by the collection class.
			get { return (LogListenerConfigurationCollection)this["listeners"]; }
		}

		#endregion
	}
}
