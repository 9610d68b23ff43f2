using Ixriren.Framework.Services;

namespace Ixriren.Framework.Deployment.Client
{
    /// <summary>
    /// Service factory for <see cref="KitsProviderService"/>
    /// </summary>
    [ServiceFactory(typeof(IKitsProviderService))]
    public class KitsProviderServiceFactory : BaseServiceFactory<IKitsProviderService>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KitsProviderServiceFactory"/> class.
        /// </summary>
        public KitsProviderServiceFactory()
            : base(typeof(KitsProviderService))
        {
        }
    }
}
