// Stand-in for a Windows Installer package (.msi): the package file the installer stand-ins
// read, an XML <package> naming the product, the files to place, the registry values to write
// and the service to start (format in README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Ixriren.StandIns
{
    internal sealed class Package
    {
        private Package(XElement root)
        {
            Root = root;
            ProductId = (string)root.Attribute("productid");
            Name = (string)root.Attribute("name");
            ProductCode = (string)root.Attribute("productcode");
            UpgradeCode = (string)root.Attribute("upgradecode");
            Version = new Version((string)root.Attribute("version"));
            InstallDir = (string)root.Attribute("installdir");
            // The upgrade code keys the installed record; a malformed one fails the load.
            new Guid(UpgradeCode);
        }

        public XElement Root { get; private set; }

        public string ProductId { get; private set; }

        public string Name { get; private set; }

        public string ProductCode { get; private set; }

        public string UpgradeCode { get; private set; }

        public Version Version { get; private set; }

        public string InstallDir { get; private set; }

        public static Package Load(string path)
        {
            return new Package(XDocument.Load(path).Root);
        }

        /// <summary>
        /// The package's own properties, then the given ones (MSIARGS), as Windows Installer
        /// merges the command line properties.
        /// </summary>
        public IDictionary<string, string> Properties(IDictionary<string, string> arguments, string installDir)
        {
            var properties = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                { "ProductCode", ProductCode },
                { "UpgradeCode", UpgradeCode },
                { "ProductVersion", Version.ToString() },
                { "ProductName", Name },
                { "INSTALLDIR", installDir },
            };
            foreach (var argument in arguments)
            {
                properties[argument.Key] = argument.Value;
            }
            return properties;
        }

        /// <summary>
        /// Formats a value the way Windows Installer formats its Formatted type: [NAME] is the
        /// property's value, empty when the property is not set.
        /// </summary>
        public static string Format(string value, IDictionary<string, string> properties)
        {
            return Regex.Replace(value ?? string.Empty, @"\[([A-Za-z_][A-Za-z0-9_.]*)\]", m =>
            {
                string property;
                return properties.TryGetValue(m.Groups[1].Value, out property) ? property : string.Empty;
            });
        }

        public IEnumerable<XElement> Files
        {
            get { return Root.Elements("file"); }
        }

        public IEnumerable<XElement> RegistryKeys
        {
            get { return Root.Elements("registry"); }
        }

        public IEnumerable<XElement> Services
        {
            get { return Root.Elements("service"); }
        }

        public int StepCount
        {
            // One step per file, registry value and service, and one for the registration.
            get { return Files.Count() + RegistryKeys.Elements("value").Count() + Services.Count() + 1; }
        }
    }
}
