/*
 * Extends IKitsProviderService with download helpers that all follow one path: notify the
 * progression object, open a source stream from the service, create the target file, then copy
 * with progress reporting. The using blocks dispose both streams even when the copy throws.
 */
using System.IO;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.Client;

namespace Ixriren.MsiDownloader
{
    internal static class IKitsProviderServiceExtensions
    {
        internal static void DownloadProductMsi(this IKitsProviderService kitsProviderService, ProductDescription product, string msiTargetPath, IMsiDownloaderProgression progression)
        {
            // Progression is optional. A null value skips this report and is passed unchanged to
            // CopyToWithProgress.
            if (progression != null)
            {
                progression.ReportDownload();
            }
            using (var productMsi = kitsProviderService.GetMsiInstaller(product))
            {
                // File.Create overwrites any existing file at the target path, so a repeated
                // download replaces the earlier copy.
                using (var file = File.Create(msiTargetPath))
                {
                    // The product name labels the progress, and FileSize is given as the expected
                    // total.
                    productMsi.CopyToWithProgress(file, progression, product.Name, product.FileSize);
                }
            }
        }

        internal static void DownloadProductConfiguration(this IKitsProviderService kitsProviderService, string productId, string configurationTargetPath, IMsiDownloaderProgression progression)
        {
            if (progression != null)
            {
                progression.ReportDownload();
            }
            using (var configurationStream = kitsProviderService.GetKitConfiguration(productId))
            {
                using (var file = File.Create(configurationTargetPath))
                {
                    // A fixed label and a total of 0 are passed here instead of a product name and
                    // size.
                    configurationStream.CopyToWithProgress(file, progression, MsiDownloaderMessageConstants.ProductConfiguration, 0L);
                }
            }
        }

        internal static void DownloadInstallerMsi(this IKitsProviderService kitsProviderService, string msiTargetPath, IMsiDownloaderProgression progression)
        {
            if (progression != null)
            {
                progression.ReportDownload();
            }
            using (var productMsi = kitsProviderService.GetIxrirenMsiInstaller())
            {
                using (var file = File.Create(msiTargetPath))
                {
                    productMsi.CopyToWithProgress(file, progression, MsiDownloaderMessageConstants.MsiInstaller, 0L);
                }
            }
        }
    }
}
