/*
 * Runs MSI installations through a separate installer service, reached with
 * MsiInstallerServiceClient. CheckAndDeployInstaller makes sure that service exists and is
 * current. It downloads the service kit from the hub and then either asks the running service to
 * update itself, or installs it with MsiExecutableInstaller and waits until it answers. Install
 * sends the products to the service and polls for completion through the shared
 * InstallerProgression. Each call opens and disposes its own client, so the instance keeps no
 * connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Ixriren.Framework;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.Client;
using Ixriren.Framework.Deployment.WindowsInstaller;
using Ixriren.Framework.Linq;
using Ixriren.Framework.Services;
using Ixriren.MsiInstaller.Model;
using Ixriren.MsiInstaller.Model.Client;

namespace Ixriren.MsiDownloader.Installer
{
   internal sealed class MsiServiceInstaller : IMsiInstaller, IDisposable
   {
      /// <summary>
      /// Together with the namespace below, this identifies the fault the hub raises when the
      /// installer-service kit is unavailable; any other fault is rethrown as it is.
      /// </summary>
      private const string KIT_UNAVAILABLE_FAULT_CODE = "DEP00001";
      private const string KIT_UNAVAILABLE_FAULT_NAMESPACE = "http://www.faults.example/fault";
      private const string HUB_NAME = "Ixriren.MsiDownloader";
      private const string MSI_INSTALLER_KIT = "E_CEGIDMSIINSTALLER";

      private string _workingPath;
      private IMsiDownloaderProgression _progression;
      private InstallerProgression _installerProgression;
      private readonly string _productIdToUninstall;

      public MsiServiceInstaller(string workingPath, IMsiDownloaderProgression progression, string productIdToUninstall)
      {
         _workingPath = workingPath;
         _progression = progression;
         // Wraps the caller's progression for the service client; Install reads its
         // InstallationCompleted and InstallationError values while polling.
         _installerProgression = new InstallerProgression(_progression);
         _productIdToUninstall = productIdToUninstall;
      }

      public void CheckAndDeployInstaller()
      {
         // A random folder under the temp path holds the downloaded service MSI, and the finally
         // block removes it whatever the outcome.
         string msiInstallerServiceDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
         try
         {
            // A non-null installed version for the service upgrade code means the service is
            // already present, so it is queried and maybe updated instead of installed.
            if (new WindowsInstallerHelper().GetProductInstalledVersion(MsiInstallerConstants.ServiceUpgradeCode) != null)
            {
               Version installedVersion = null;
               // Any non-critical failure while reaching the running service is turned into a
               // not-responding exception, thrown from the catcher.
               ExceptionHelper.TryCatch(() =>
               {
                  using (MsiInstallerServiceClient client = new MsiInstallerServiceClient(null, null))
                  {
                     installedVersion = client.GetVersion();
                  }
               }, e =>
               {
                  throw MsiDownloaderException.Create_MsiInstallerServiceNotResponding(e);
               });

               ProductDescription serviceProduct = GetMsiInstallerServiceProductDescription();
               // Updates only when the kit version is strictly newer; for example, kit 2.1.0
               // against installed 2.0.5 updates, and equal versions leave the service alone.
               if (new Version(serviceProduct.ProductVersion) > installedVersion)
               {
                  string msiFile = GetMsiInstallerServiceFile(msiInstallerServiceDirectory, serviceProduct.MsiFileName);
                  DownloadMsiInstallerService(serviceProduct, msiFile, _progression);
                  using (MsiInstallerServiceClient client = new MsiInstallerServiceClient(null, null))
                  {
                     if (_progression != null)
                     {
                        _progression.ReportInstallation();
                        _progression.SetProgressionText(serviceProduct.Name);
                     }
                     // The running service is handed the path of the downloaded MSI.
                     client.SelfUpdate(msiFile);
                  }
               }
            }
            else
            {
               ProductDescription serviceProduct = GetMsiInstallerServiceProductDescription();
               string msiFile = GetMsiInstallerServiceFile(msiInstallerServiceDirectory, serviceProduct.MsiFileName);
               DownloadMsiInstallerService(serviceProduct, msiFile, _progression);
               // With no service installed, the executable installer installs the service MSI from
               // the temp folder, after running its own deployment check.
               using (IMsiInstaller installer = new MsiExecutableInstaller(msiInstallerServiceDirectory, _progression))
               {
                  installer.CheckAndDeployInstaller();
                  if (_progression != null)
                  {
                     _progression.ReportInstallation();
                     _progression.SetProgressionText(serviceProduct.Name);
                  }
                  installer.Install(new List<ProductDescription>(serviceProduct.Yield()), new Dictionary<string, string>());

                  // Polls once a second with a fresh client until GetVersion succeeds, with no
                  // time limit; only out-of-memory, stack-overflow and thread-abort exceptions
                  // escape the loop.
                  bool serviceResponding = false;
                  while (!serviceResponding)
                  {
                     try
                     {
                        using (MsiInstallerServiceClient client = new MsiInstallerServiceClient(null, null))
                        {
                           client.GetVersion();
                        }
                        serviceResponding = true;
                     }
                     catch (Exception ex)
                     {
                        if (ex is OutOfMemoryException || ex is StackOverflowException || ex is ThreadAbortException)
                           throw;
                     }
                     Thread.Sleep(1000);
                  }
               }
            }
         }
         finally
         {
            if (Directory.Exists(msiInstallerServiceDirectory))
            {
               // Cleanup failures are swallowed, so they cannot replace an exception from the try
               // block or fail a deployment that succeeded.
               ExceptionHelper.TryCatch(() =>
               {
                  Directory.Delete(msiInstallerServiceDirectory, true);
               }, e => { });
            }
         }
      }

      /// <summary>
      /// Sends all products in one request to the service, then polls until the installation
      /// finishes and rethrows the service's last error, or the failure it sent, if there is one.
      /// </summary>
      public void Install(IList<ProductDescription> msiProducts, IDictionary<string, string> msiParameters)
      {
         // The client gets _installerProgression, the same object whose values the loop below
         // reads.
         using (MsiInstallerServiceClient client = new MsiInstallerServiceClient(_installerProgression, null))
         {
            List<MsiProduct> products = new List<MsiProduct>(msiProducts.Select(p =>
            {
               // Each MSI path is built inside the working folder, and every product receives all
               // entries of msiParameters.
               MsiProduct product = new MsiProduct { FileName = Path.Combine(_workingPath, p.MsiFileName) };
               foreach (KeyValuePair<string, string> parameter in msiParameters)
               {
                  product.Parameters.Add(parameter.Key, parameter.Value);
               }
               return product;
            }).ToArray());

            client.Install(products, string.IsNullOrEmpty(_productIdToUninstall) ? string.Empty : _productIdToUninstall);

            bool completed = false;
            bool supportsInstallationStatus = client.SupportsInstallationStatus;
            int pollCount = 0;
            while (!completed)
            {
               Thread.Sleep(1000);
               completed = _installerProgression.InstallationCompleted;
               if (supportsInstallationStatus)
               {
                  // Services that report status are also asked directly on polls 0, 10, 20 and so
                  // on, roughly every ten seconds, and that answer overrides the progression value
                  // for that poll; on the other polls only the progression decides.
                  if (pollCount++ % 10 == 0)
                     completed = !client.InstallationInProgress();
               }
            }

            if (supportsInstallationStatus)
            {
               // Services without status support give no error back, so a failed installation
               // there is only known through progression (WorkerFailed), thrown below instead.
               Exception lastError = client.InstallationLastError();
               if (lastError != null)
                  throw lastError;
            }
            else if (_installerProgression.InstallationError != null)
               throw _installerProgression.InstallationError;
         }
      }

      /// <summary>
      /// Each read opens a new client to ask the service, so any client failure reaches the caller.
      /// </summary>
      public bool SupportsCancellation
      {
         get
         {
            using (MsiInstallerServiceClient client = new MsiInstallerServiceClient(null, null))
            {
               return client.SupportsCancellation;
            }
         }
      }

      public void Cancel()
      {
         // Cancellation is best effort: non-critical failures while reaching the service are
         // ignored.
         ExceptionHelper.TryCatch(() =>
         {
            using (MsiInstallerServiceClient client = new MsiInstallerServiceClient(null, null))
            {
               client.Cancel();
            }
         }, e => { });
      }

      /// <summary>
      /// Nothing to release, because every method disposes the client it opens.
      /// </summary>
      public void Dispose()
      {
      }

      /// <summary>
      /// Asks the hub for the products of the installer-service kit. SingleOrDefault throws if the
      /// kit lists more than one product, and an empty kit gives null, which becomes the
      /// cannot-have-dependencies exception.
      /// </summary>
      private static ProductDescription GetMsiInstallerServiceProductDescription()
      {
         IKitsProviderService kitsProvider = HubFactory.GetHub(HUB_NAME).GetService<IKitsProviderService>();
         ProductDescription product = null;
         try
         {
            product = kitsProvider.GetKitProducts(MSI_INSTALLER_KIT).SingleOrDefault();
         }
         catch (FaultException ex)
         {
            // Only a fault with exactly this code and namespace maps to not-available; other
            // faults propagate unchanged.
            if (ex.Code.Name == KIT_UNAVAILABLE_FAULT_CODE && ex.Code.Namespace == KIT_UNAVAILABLE_FAULT_NAMESPACE)
               throw MsiDownloaderException.Create_MsiInstallerServiceNotAvailable(ex);
            throw;
         }
         if (product == null)
            throw MsiDownloaderException.Create_MsiInstallerServiceCannotHaveDependencies();
         return product;
      }

      private static void DownloadMsiInstallerService(ProductDescription msiInstallerServiceProduct, string msiTargetPath, IMsiDownloaderProgression progression)
      {
         // Downloads the product MSI to the target path and reports progress through the given
         // progression.
         IKitsProviderServiceExtensions.DownloadProductMsi(HubFactory.GetHub(HUB_NAME).GetService<IKitsProviderService>(), msiInstallerServiceProduct, msiTargetPath, progression);
      }

      /// <summary>
      /// Creates the temp folder the first time it is needed and returns the MSI path inside it.
      /// </summary>
      private static string GetMsiInstallerServiceFile(string msiInstallerServiceDirectory, string msiInstallerServiceFileName)
      {
         if (!Directory.Exists(msiInstallerServiceDirectory))
            Directory.CreateDirectory(msiInstallerServiceDirectory);
         return Path.Combine(msiInstallerServiceDirectory, msiInstallerServiceFileName);
      }
   }
}
