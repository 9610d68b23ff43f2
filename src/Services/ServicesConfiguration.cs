using System.Configuration;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Static accessor service for services configuration
	/// </summary>
	public static class ServicesConfiguration
	{
		#region Constants
		/// <summary>
		/// XPath of the services section.
		/// </summary>
		private const string SECTION_NAME = "ixriren.framework.services";
		#endregion Constants

		#region Properties
		/// <summary>
		/// Gets the services configuration
		/// </summary>
        public static ServicesConfigurationSection Current
        {
            get
            {
                // GetSection returns null when the section is not declared. Callers then get a new
                // empty section, so Hubs is empty instead of null.
                return (ServicesConfigurationSection) ConfigurationManager.GetSection(SECTION_NAME) ?? new ServicesConfigurationSection();
            }
        }
        #endregion Properties
    }
}
