using System;

namespace Ixriren.Framework.Deployment.WindowsInstaller
{
    /// <summary>
    /// Tells which products Windows Installer has installed.
    /// </summary>
    public interface IWindowsInstallerHelper
    {
        bool IsAlreadyInstalled(ProductDescription product);

        bool IsAlreadyInstalled(Guid productUpgradeCode, Version productVersion);

        Version GetProductInstalledVersion(Guid upgradeCode);
    }
}
