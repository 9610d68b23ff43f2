// Stand-in for Microsoft.Deployment.WindowsInstaller.ProductInstallation (WiX DTF, Windows
// Installer's managed API): only the members the framework calls. It reads the installed-products
// record that the installer stand-ins keep (TODO: record format shared with stubs/Installer).
using System;
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class ProductInstallation
    {
        public bool IsInstalled { get; private set; }

        public Version ProductVersion { get; private set; }

        public static IEnumerable<ProductInstallation> GetRelatedProducts(string upgradeCode)
        {
            throw new NotImplementedException();
        }
    }
}
