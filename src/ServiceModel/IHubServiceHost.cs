using Ixriren.Framework.Services;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Hôte WCF portant un <see cref="IHub"/>.
    /// </summary>
    public interface IHubServiceHost
    {
        /// <summary>
        /// Obtient le hub courant.
        /// </summary>
        IHub CurrentHub { get; }
    }
}
