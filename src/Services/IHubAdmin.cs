using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Administration d'un hub : services enregistrés et instances créées.
    /// </summary>
    public interface IHubAdmin
    {
        /// <summary>
        /// Services dont une instance a été créée.
        /// </summary>
        IEnumerable<ServiceInformation> InstanceServices { get; }

        /// <summary>
        /// Tous les services du hub, créés ou seulement décrits.
        /// </summary>
        IEnumerable<ServiceInformation> RegisteredServices { get; }

        /// <summary>
        /// Liste des hubs définis.
        /// </summary>
        [Obsolete("Utilisez la propriété 'HubFactory.Hubs'")]
        IEnumerable<IHub> Hubs { get; }
    }
}
