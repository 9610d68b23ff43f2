using System.IO;

namespace Ixriren.Framework.Deployment.Client.KitsDownloaderService
{
    /// <summary>
    /// Downloads of the kits server's KitsDownloaderService.svc. The returned streams belong to
    /// the caller, who must read and dispose them.
    /// </summary>
    public interface IKitsDownloaderService
    {
        /// <summary>
        /// Gets the kit configuration, resolved by the server for the address it was called on
        /// </summary>
        Stream DownloadKitConfiguration(string productId);

        /// <summary>
        /// Gets the MSI of a product of the kit
        /// </summary>
        Stream DownloadMsiInstaller(string productId, string msiId);

        /// <summary>
        /// Gets the downloader executable
        /// </summary>
        Stream DownloadBravaRix(string productId);

        /// <summary>
        /// Gets the standalone installer executable
        /// </summary>
        Stream DownloadIxrirenMsiInstaller();

        /// <summary>
        /// Gets the downloader options of the server
        /// </summary>
        DownloaderOptions BravaRixOptions();
    }
}
