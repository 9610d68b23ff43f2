/*
 * Decides whether a product is already installed at its version or a newer one by asking Windows
 * Installer for every product sharing its upgrade code; the description overload parses its
 * strings and defers to the Guid overload, which compares against the highest installed version.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Ixriren.Framework.Deployment.WindowsInstaller
{
    /// <summary>
    /// Provides methods to facilitate usage of Windows Installer
    /// interface.
    /// </summary>
    public class WindowsInstallerHelper : IWindowsInstallerHelper
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the GetProductInstalledVersion call")]
        public bool IsAlreadyInstalled(ProductDescription product)
        {
            // The Guid and Version constructors throw if UpgradeCode or ProductVersion is not a
            // well-formed string.
            return IsAlreadyInstalled(new Guid(product.UpgradeCode), new Version(product.ProductVersion));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the GetProductInstalledVersion call")]
        public bool IsAlreadyInstalled(Guid productUpgradeCode, Version productVersion)
        {
            Version installedVersion = GetProductInstalledVersion(productUpgradeCode);

            return (installedVersion != null && productVersion <= installedVersion);
        }

        public Version GetProductInstalledVersion(Guid upgradeCode)
        {
            // The "B" format yields the braced Guid form; uninstalled or versionless entries are
            // dropped, and descending order makes FirstOrDefault return the highest version, or
            // null when none remain.
            return Microsoft.Deployment.WindowsInstaller.ProductInstallation.GetRelatedProducts(upgradeCode.ToString("B"))
                .Where(p => p.IsInstalled && p.ProductVersion != null)
                .Select(p => p.ProductVersion)
                .OrderByDescending(v => v)
                .FirstOrDefault();
        }
    }
}
