using System.Collections.Generic;
using System.IO;

namespace Ixriren.Framework.Deployment.Client
{
    /// <summary>
    /// Defines a service able to retrieve information about available kits and to download them
    /// </summary>
    public interface IKitsProviderService
    {
        /// <summary>
        /// Gets the products of the kit, its dependencies first
        /// </summary>
        IEnumerable<ProductDescription> GetKitProducts(string productId);

        /// <summary>
        /// Gets the kit configuration stream
        /// </summary>
        Stream GetKitConfiguration(string productId);

        /// <summary>
        /// Gets the MSI of the product as a stream
        /// </summary>
        Stream GetMsiInstaller(ProductDescription product);

        /// <summary>
        /// Gets the downloader executable as a stream
        /// </summary>
        Stream GetBravaRix();

        /// <summary>
        /// Gets the standalone installer executable as a stream
        /// </summary>
        Stream GetIxrirenMsiInstaller();

        /// <summary>
        /// Gets the downloader options from the service
        /// </summary>
        DownloaderOptions BravaRixOptions { get; }
    }
}
