/*
 * Chooses the installer: the service-backed one unless a standalone installer is requested, in
 * which case productIdToUninstall is not passed on.
 */
using Ixriren.Framework;
using Ixriren.Framework.Deployment;

namespace Ixriren.MsiDownloader.Installer
{
   internal static class MsiInstallerFactory
   {
      public static IMsiInstaller CreateInstance(bool standaloneInstaller, string workingPath, IMsiDownloaderProgression progression, string productIdToUninstall)
      {
         if(!standaloneInstaller)
            return new MsiServiceInstaller(workingPath, progression, productIdToUninstall);
         return new MsiExecutableInstaller(workingPath, progression);
      }
   }
}
