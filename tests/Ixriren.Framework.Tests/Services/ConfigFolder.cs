/*
 * Builds a throwaway hub configuration folder in the temp directory for tests. The constructor
 * writes one "services" file that declares the hub, log and monitoring sections under the
 * ixriren.framework.services group and places the caller's XML inside that group; Path is the
 * folder handed to HubFactory. Dispose removes the whole temp root, including any other files a
 * test added to Path.
 */
using System;
using System.IO;
using System.Reflection;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Services.Configuration;
using Ixriren.Framework.Services.Monitoring;

namespace Ixriren.Framework.Tests.Services
{
    /// <summary>
    /// A hub configuration folder in a temp directory, holding one file with the
    /// ixriren.framework.services group (hub, log, monitoring) and the given content.
    /// </summary>
    internal sealed class ConfigFolder : IDisposable
    {
        /// <summary>
        /// The extension is read by reflection from a non-public static field, so the file name
        /// matches the one the configuration loader looks for.
        /// </summary>
        private static readonly string Extension = (string)typeof(ConfigurationFactory).Assembly
            .GetType("Ixriren.Framework.Configuration.ConfigurationConstants")
            .GetField("CONFIGURATION_FILE_EXTENSION", BindingFlags.NonPublic | BindingFlags.Static)
            .GetValue(null);

        private readonly string _root;

        public ConfigFolder(string servicesXml)
        {
            // A new GUID per instance keeps parallel tests from sharing a folder; Path sits one
            // level below _root, and Dispose deletes _root recursively.
            _root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ixr-" + Guid.NewGuid().ToString("N"));
            Path = System.IO.Path.Combine(_root, "Config");
            Directory.CreateDirectory(Path);
            // servicesXml is pasted in unescaped, so it must be well-formed XML elements of this
            // section group.
            File.WriteAllText(System.IO.Path.Combine(Path, "services" + Extension),
                "<configuration><configSections><sectionGroup name=\"ixriren.framework.services\">"
                + Section("hub", typeof(HubConfigurationSection))
                + Section("log", typeof(LogConfigurationSection))
                + Section("monitoring", typeof(HubMonitoringConfigurationSection))
                + "</sectionGroup></configSections><ixriren.framework.services>" + servicesXml
                + "</ixriren.framework.services></configuration>");
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// The assembly-qualified name lets the configuration system load the section type from the
        /// test's referenced assemblies.
        /// </summary>
        private static string Section(string name, Type type)
        {
            return "<section name=\"" + name + "\" type=\"" + type.AssemblyQualifiedName + "\"/>";
        }
    }
}
