namespace Ixriren.Framework.Configuration
{
	/// <summary>
	/// Class ConfigurationConstants.
	/// </summary>
	public static class ConfigurationConstants
	{
		/// <summary>
		/// The configur ation defaul t folder.
		/// </summary>
		internal const string CONFIGURATION_DEFAULT_FOLDER = "./Config";

		/// <summary>
		/// The common configur ation folder.
		/// </summary>
		internal const string COMMON_CONFIGURATION_FOLDER = "ConfigCommon";

		/// <summary>
		/// The common configur ation relative folder.
		/// </summary>
		internal const string COMMON_CONFIGURATION_RELATIVE_FOLDER = @"../ConfigCommon";

		/// <summary>
		/// The cach e folder
		/// </summary>
		internal const string CACHE_CONFIGURATION_FOLDER = "ConfigCache";

		/// <summary>
		/// The reference configuration folder
		/// </summary>
		internal const string REFERENCE_CONFIGURATION_FOLDER = "ConfigReference";

		/// <summary>
		/// The configuration file extension
		/// </summary>
		internal const string CONFIGURATION_FILE_EXTENSION = ".cegidconfig";

		/// <summary>
		/// The configuration folder
		/// </summary>
		private const string CONFIGURATION_FOLDER = "Configuration";

		/// <summary>
		/// lock
		/// </summary>
		private static object _folderLock = new object();

		/// <summary>
		/// Gets the configuration default folder.
		/// </summary>
		public static string ConfigurationDefaultFolder => CONFIGURATION_DEFAULT_FOLDER;

		/// <summary>
		/// Gets the common configuration folder.
		/// </summary>
		public static string CommonConfigurationFolder => COMMON_CONFIGURATION_FOLDER;

		/// <summary>
		/// Gets the common configuration relative folder.
		/// </summary>
		public static string CommonConfigurationRelativeFolder => COMMON_CONFIGURATION_RELATIVE_FOLDER;

		/// <summary>
		/// Gets the cach e folder
		/// </summary>
		public static string CacheConfigurationFolder => CACHE_CONFIGURATION_FOLDER;

		/// <summary>
		/// Gets the reference configuration folder
		/// </summary>
		public static string ReferenceConfigurationFolder => REFERENCE_CONFIGURATION_FOLDER;

		/// <summary>
		/// Gets the configuration file extension
		/// </summary>
		public static string ConfigurationFileExtension => CONFIGURATION_FILE_EXTENSION;

		/// <summary>
		/// Gets the configuration folder.
		/// </summary>
		/// <value>The configuration folder.</value>
		public static string ConfigurationFolder
		{
			// Creates the folder on first access. The folder is checked again inside the lock so
			// that concurrent callers do not race on the creation.
			get
			{
				string configurationFolder = ApplicationPlatform.GetConfigurationPath();
				if (!System.IO.Directory.Exists(configurationFolder))
				{
					lock (_folderLock)
					{
						if (!System.IO.Directory.Exists(configurationFolder))
						{
							// Creation failures are swallowed, so the path is returned even when
							// the folder could not be created.
							ExceptionHelper.TryCatch(
							() =>
							{
								System.IO.Directory.CreateDirectory(configurationFolder);
							},
							e => { });
						}
					}
				}

				return configurationFolder;
			}
		}

		/// <summary>
		/// Gets the configuration cache folder.
		/// </summary>
		/// <value>The configuration cache folder.</value>
		public static string ConfigurationCacheFolder
		{
			// Follows the same lazy, locked creation as ConfigurationFolder and also ignores
			// creation errors.
			get
			{
				string configurationCacheFolder = ApplicationPlatform.GetConfigurationCachePath();
				if (!System.IO.Directory.Exists(configurationCacheFolder))
				{
					// Shares _folderLock with ConfigurationFolder, so the two creations run one at
					// a time.
					lock (_folderLock)
					{
						if (!System.IO.Directory.Exists(configurationCacheFolder))
						{
							ExceptionHelper.TryCatch(
							() =>
							{
								System.IO.Directory.CreateDirectory(configurationCacheFolder);
							},
							e => { });
						}
					}
				}

				return configurationCacheFolder;
			}
		}
	}
}
