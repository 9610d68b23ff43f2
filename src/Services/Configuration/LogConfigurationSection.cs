/*
 * Exposes the logging configuration section, whose only content is the collection of log sources,
 * each declared with a source element.
 */
#region Using directives
using System.Configuration;
#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Log component configuration section.
	/// </summary>
	public class LogConfigurationSection : ConfigurationSection
	{
		#region Properties

		/// <summary>
		/// Gets log sources.
		/// </summary>
		[ConfigurationProperty("sources")]
		[ConfigurationCollection(typeof(LogSourceConfigurationCollection), AddItemName = "source", ClearItemsName = "clear", RemoveItemName = "remove")]
		public LogSourceConfigurationCollection Sources
		{
			// Read-only: entries change through the collection's add, remove and clear, not by
			// replacing it.
			get { return (LogSourceConfigurationCollection)this["sources"]; }
		}

		#endregion		
	}
}
