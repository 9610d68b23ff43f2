using System;
using System.Configuration;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Section from Ixriren.Framework.CommonServices configuration file
    /// </summary>
    [Obsolete("Section à ne plus lire!")]
    public class HubServiceHostConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Name of the section in the configuration.
        /// </summary>
        public static readonly string SectionName = "ixriren.framework.serviceModel/hubServiceHost";

        /// <summary>
        /// Hub name.
        /// </summary>
        [ConfigurationProperty("hubName", DefaultValue = "")]
        internal string HubName
        {
            get
            {
                return (string)base["hubName"];
            }
            set
            {
                base["hubName"] = value;
            }
        }
    }
}
