/*
 * Declares the configuration schema for hub monitoring. The section holds two child elements. The
 * first describes the remote endpoint: whether it is enabled, and its protocol, machine, port and
 * path. The second lists the monitored services and says whether running services are included
 * automatically.
 */
using System;
using System.Configuration;
using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Services.Monitoring
{
    public class HubMonitoringConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("remote")]
        public RemoteElement Remote
        {
            get { return (RemoteElement)this["remote"]; }
        }

        [ConfigurationProperty("monitoredServices")]
        public MonitoredServicesElement MonitoredServices
        {
            get { return (MonitoredServicesElement)this["monitoredServices"]; }
        }
    }

    public class RemoteElement : ConfigurationElement
    {
        /// <summary>
        /// Remote monitoring is off unless the attribute is set to true.
        /// </summary>
        [ConfigurationProperty("enabled", DefaultValue = false)]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
            set { this["enabled"] = value; }
        }

        /// <summary>
        /// When the attribute is omitted, NetTcp is used, matching the default of the aggregate
        /// monitoring section.
        /// </summary>
        [ConfigurationProperty("protocol", DefaultValue = Protocol.NetTcp)]
        public Protocol Protocol
        {
            get { return (Protocol)this["protocol"]; }
            set { this["protocol"] = value; }
        }

        [ConfigurationProperty("machine")]
        public String Machine
        {
            get { return (String)this["machine"]; }
            set { this["machine"] = value; }
        }

        /// <summary>
        /// Port 808 is used when the attribute is omitted.
        /// </summary>
        [ConfigurationProperty("port", DefaultValue = 808)]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        [ConfigurationProperty("path")]
        public String Path
        {
            get { return (String)this["path"]; }
            set { this["path"] = value; }
        }
    } 

    public class MonitoredServicesElement : ConfigurationElement
    {
        [ConfigurationProperty("autoIncludeRunning")]
        public bool AutoIncludeRunning
        {
            get { return (bool)this["autoIncludeRunning"]; }
            set { this["autoIncludeRunning"] = value; }
        }

        /// <summary>
        /// Entries are written with add, clear and remove elements, as in the other collections of
        /// this framework.
        /// </summary>
        [ConfigurationProperty("services")]
        [ConfigurationCollection(typeof(ServicesConfigurationCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public ServicesConfigurationCollection Services
        {
            get { return (ServicesConfigurationCollection)this["services"]; }
        }
    }

    public class ServicesConfigurationCollection : ConfigurationElementCollection<ServiceElement>
    { }

    /// <summary>
    /// Adds no members of its own; each entry carries only what the named base element provides.
    /// </summary>
    public class ServiceElement : NamedConfigurationElement
    { }
}
