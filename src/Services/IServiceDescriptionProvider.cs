using System.Collections.Generic;

using Ixriren.Framework.Services.Configuration;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Fournit les descriptions des services d'un hub.
    /// </summary>
    public interface IServiceDescriptionProvider
    {
        /// <summary>
        /// Retourne les descriptions de services, lues au besoin par le service de configuration du hub.
        /// </summary>
        IEnumerable<IApplicationServiceDescription> GetServiceDescriptions(IConfigurationService configurationService);
    }
}
