/*
 * Configuration section with a single boolean "enabled" attribute, false when absent from
 * configuration.
 */
using System.Configuration;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Section de configuration des performances.
    /// </summary>
    public class ProfilerSection : ConfigurationSection
    {
        [ConfigurationProperty("enabled", DefaultValue = false)]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
            set { this["enabled"] = value; }
        }
    }
}
