using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Décrit un service géré par le hub.
    /// </summary>
    public interface IApplicationServiceDescription
    {
        /// <summary>
        /// Nom sous lequel le service est enregistré.
        /// </summary>
        string RegisterAs { get; }

        /// <summary>
        /// Nom qualifié du type d'implémentation (ou de sa fabrique).
        /// </summary>
        string ImplementationAsString { get; }

        /// <summary>
        /// Type d'implémentation (ou de sa fabrique).
        /// </summary>
        Type Implementation { get; }

        /// <summary>
        /// Indique si le service est démarré avec le hub.
        /// </summary>
        bool AutoStart { get; }

        /// <summary>
        /// Mode d'hébergement du service.
        /// </summary>
        ServiceHostingMode HostingMode { get; }

        /// <summary>
        /// Fournisseur de la description.
        /// </summary>
        object Provider { get; }

        /// <summary>
        /// Noms complets des sous-contrats pris en charge par le service.
        /// </summary>
        IEnumerable<string> Subcontracts { get; }
    }
}
