using System.Configuration;

namespace Ixriren.Framework
{
   /// <summary>
   /// Represents the ixriren.framework.common/applicationPlatform section.
   /// </summary>
   public class ApplicationPlatformConfigurationSection : ConfigurationSection
   {
      /// <summary>
      /// Gets or sets the value of the configuration section attribute "name".
      /// </summary>
      /// <value>The name of the current platform application.</value>
      [ConfigurationProperty("name")]
      public string Name { get { return (string)this["name"]; } set { this["name"] = value; } }

      /// <summary>
      /// Declared but not read by ApplicationPlatform, which takes its base path only from the
      /// ConfigurationBasePath property.
      /// </summary>
      [ConfigurationProperty("ixrirenConfigurationBasePath")]
      public string IxrirenConfigurationBasePath { get { return (string)this["ixrirenConfigurationBasePath"]; } set { this["ixrirenConfigurationBasePath"] = value; } }
   }
}
