// Stand-in for Microsoft.Deployment.WindowsInstaller.ProductInstallation (WiX DTF, Windows
// Installer's managed API): only the members the framework calls. It reads the installed-products
// record that the installer stand-ins keep (stubs/MsiInstall/PackageInstaller.cs): one key per
// upgrade code under HKLM\SOFTWARE\StandIns\WindowsInstaller\UpgradeCodes, with its ProductVersion.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class ProductInstallation
    {
        private const string RecordKey = @"SOFTWARE\StandIns\WindowsInstaller\UpgradeCodes";

        private readonly string _recordName;

        private ProductInstallation(string recordName)
        {
            _recordName = recordName;
        }

        /// <summary>
        /// Whether the product is registered now.
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                using (RegistryKey record = OpenRecord())
                {
                    return record != null;
                }
            }
        }

        /// <summary>
        /// The registered version, null when the product is not registered.
        /// </summary>
        public Version ProductVersion
        {
            get
            {
                using (RegistryKey record = OpenRecord())
                {
                    string version = record == null ? null : record.GetValue("ProductVersion") as string;
                    return version == null ? null : new Version(version);
                }
            }
        }

        /// <summary>
        /// The registered products of the upgrade code ("{GUID}").
        /// </summary>
        public static IEnumerable<ProductInstallation> GetRelatedProducts(string upgradeCode)
        {
            var product = new ProductInstallation(new Guid(upgradeCode).ToString("B").ToUpperInvariant());
            if (product.IsInstalled)
            {
                yield return product;
            }
        }

        private RegistryKey OpenRecord()
        {
            return Registry.LocalMachine.OpenSubKey(RecordKey + @"\" + _recordName);
        }
    }
}
