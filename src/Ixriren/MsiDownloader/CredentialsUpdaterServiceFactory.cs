/*
 * Builds the CredentialsUpdaterService implementation for ICredentialsUpdaterService requests
 * through the shared BaseServiceFactory logic.
 */
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Service factory for Ixriren.MsiDownloader.CredentialsUpdaterService
    /// </summary>
    [ServiceFactory(typeof(ICredentialsUpdaterService))]
    public class CredentialsUpdaterServiceFactory : BaseServiceFactory<ICredentialsUpdaterService>
    {                
        /// <summary>
        /// Passing the concrete type here sets which class the base factory creates.
        /// </summary>
        public CredentialsUpdaterServiceFactory() : base(typeof(CredentialsUpdaterService))
        {
        }
    }
}
