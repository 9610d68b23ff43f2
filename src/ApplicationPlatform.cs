using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixriren.Framework
{
   /// <summary>
   /// Provides access to the name and path of the current platform application.
   /// </summary>
   public static class ApplicationPlatform
   {
      #region Constants
      private const string SECTION_NAME = "ixriren.framework.common/applicationPlatform";
      private const string IXRIREN_FOLDER = "Ixriren";
      private const string CONFIGURATION_FOLDER = "Configuration";
      private const string CACHE_CONFIGURATION_FOLDER = "ConfigCache";
      private const string APP_PLATFORM_DATA = "%APPPLATFORMDATA%";
      #endregion Constants

      #region Fields
      private static string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
      private static string customApplicationPlatformName = null;
      private static string customConfigurationBasePath = null;
      #endregion Fields

      #region Properties

      /// <summary>
      /// Gets a name of the current platform application.
      /// </summary>
      /// <value>The name of the current platform application.</value>
      /// <exception cref="ConfigurationErrorsException">The name of the platform application is not defined in the application configuration file.</exception>
      /// <exception cref="SecurityException">Access to the section is denied as a result of a Code Access Security (CAS) policy. For more information, see the Equals attribute. </exception>
      public static string Name
      {
         // A non-blank value set in code overrides the configuration section; with no section, the
         // default section's Name is returned, which may be null.
         get
         {
            if (!string.IsNullOrWhiteSpace(customApplicationPlatformName))
               return customApplicationPlatformName;
            var section = (ApplicationPlatformConfigurationSection)ConfigurationManager.GetSection(SECTION_NAME);
            return (section ?? new ApplicationPlatformConfigurationSection()).Name;
         }
         set
         {
            customApplicationPlatformName = value;
         }
      }

      /// <summary>
      /// A non-blank override wins over the common application data folder.
      /// </summary>
      public static string ConfigurationBasePath
      {
         get
         {
            if (!string.IsNullOrWhiteSpace(customConfigurationBasePath))
               return customConfigurationBasePath;
            return programDataPath;
         }
         set { customConfigurationBasePath = value; }
      }
      #endregion Properties

      #region Methods

      /// <summary>
      /// Gets the %PROGRAMDATA%\Ixriren\[Platform]\ path where [Platform] is the name of the current platform application.
      /// </summary>
      /// <returns>The path of the current platform name.</returns>
      /// <exception cref="SecurityException">Access to the section is denied as a result of a Code Access Security (CAS) policy. For more information, see the Equals attribute. </exception>
      /// <exception cref="ConfigurationErrorsException">The name of the platform application is not defined in the application configuration file.</exception>
      public static string GetProgramDataPath()
      {
         return GetProgramDataPath(Name);
      }

      /// <summary>
      /// Gets the %PROGRAMDATA%\Ixriren\[<paramref name="applicationPlatform"/>]\ path.
      /// </summary>
      /// <param name="applicationPlatform">The name of the platform application.</param>
      /// <returns>The path of the specified platform name.</returns>
      /// <exception cref="ArgumentNullException">The specified name of the platform application is null or empty.</exception>
      public static string GetProgramDataPath(string applicationPlatform)
      {
         // Always rooted at the common application data folder and never at ConfigurationBasePath,
         // unlike GetConfigurationPath.
         if (!string.IsNullOrEmpty(applicationPlatform))
            return Path.Combine(programDataPath, IXRIREN_FOLDER, applicationPlatform);
         throw CommonException.Create_NO_APPLICATION_PLATFORM_DEFINED();
      }

      /// <summary>
      /// Gets the ProgramData\Ixriren\[Platform]\configuration\ path where [Platform] is the name of the current platform application.
      /// </summary>
      /// <returns>The path of the current platform's configuration.</returns>
      public static string GetConfigurationPath()
      {
         return GetConfigurationPath(Name);
      }

      /// <summary>
      /// Gets the ProgramData\Ixriren\[<paramref name="applicationPlatform"/>]\configuration\ path.
      /// </summary>
      /// <param name="applicationPlatform">The name of the platform application.</param>
      /// <returns>The path of the specified platform's configuration.</returns>
      /// <exception cref="ArgumentNullException">The specified name of the platform application is null or empty.</exception>
      public static string GetConfigurationPath(string applicationPlatform)
      {
         // Only this path honours ConfigurationBasePath, so an override moves configuration but
         // not the cache or the program data path.
         if (!string.IsNullOrEmpty(applicationPlatform))
            return Path.Combine(ConfigurationBasePath, IXRIREN_FOLDER, applicationPlatform, CONFIGURATION_FOLDER);
         throw CommonException.Create_NO_APPLICATION_PLATFORM_DEFINED();
      }

      /// <summary>
      /// Gets the ProgramData\Ixriren\[Platform]\configuration\ConfigCache path where [Platform] is the name of the current platform application.
      /// </summary>
      /// <returns>The path of the current platform's configuration cache.</returns>
      public static string GetConfigurationCachePath()
      {
         return GetConfigurationCachePath(Name);
      }

      /// <summary>
      /// Gets the ProgramData\Ixriren\[<paramref name="applicationPlatform"/>]\configuration\ConfigCache path.
      /// </summary>
      /// <param name="applicationPlatform">The name of the platform application.</param>
      /// <returns>The path of the specified platform's configuration cache.</returns>
      /// <exception cref="ArgumentNullException">The specified name of the platform application is null or empty.</exception>
      public static string GetConfigurationCachePath(string applicationPlatform)
      {
         // Rooted at programDataPath, so after a ConfigurationBasePath override the cache no
         // longer sits under the configuration folder.
         if (!string.IsNullOrEmpty(applicationPlatform))
            return Path.Combine(programDataPath, IXRIREN_FOLDER, applicationPlatform, CONFIGURATION_FOLDER, CACHE_CONFIGURATION_FOLDER);
         throw CommonException.Create_NO_APPLICATION_PLATFORM_DEFINED();
      }

      /// <summary>
      /// Replaces all occurences of <see cref="APP_PLATFORM_DATA"/> with the program data path.
      /// </summary>
      /// <param name="value">The string in which any occurence of the APPPLATFORMDATA alias will be replaced with its path.</param>
      /// <returns>The specified <paramref name="value"/> string with all aliases of APPPLATFORMDATA replaced with the program data path.</returns>
      /// <exception cref="ArgumentNullException"><paramref name="value"/> is null or empty.</exception>
      public static string ResolveApplicationPlatformDataFolderName(string value)
      {
         // Matching ignores case, so "%appplatformdata%" is replaced too.
         Check.CheckIsNotNullOrEmpty(value, () => { Check.ThrowNull("value"); });

         // Each match offset is collected first, and the string is then rebuilt piece by piece
         // from left to right.
         List<int> indexes =
              (from Match m in Regex.Matches(value, Regex.Escape(APP_PLATFORM_DATA), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)
               select m.Index
              ).ToList<int>();

         if (indexes != null && indexes.Count > 0)
         {
            // The platform name is read only when a match exists, so a string without the alias
            // never needs a configured platform.
            string programDataResolvedPath = GetProgramDataPath();
            int oldIndex = 0;
            string result = "";
            foreach (int index in indexes)
            {
               result += value.Substring(oldIndex, index - oldIndex);
               result += programDataResolvedPath;
               // The escaped pattern has the same length as the 17-character alias because '%'
               // needs no escaping; this skips past each match.
               oldIndex = index + Regex.Escape(APP_PLATFORM_DATA).Length;
            }
            result += value.Substring(oldIndex);
            return result;
         }
         else
         {
            return value;
         }
      }
      #endregion Methods

   }
}
