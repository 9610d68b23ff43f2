using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Élément dont les attributs peuvent être surveillés.
    /// </summary>
    public interface IMonitorable
    {
        object GetAttributeValue(string attributeName);

        IDictionary<string, object> GetAttributeValues(IEnumerable<string> attributeNames);

        /// <summary>
        /// Attributs surveillables [clé = nom de l'attribut, valeur = type de l'attribut].
        /// </summary>
        IDictionary<string, Type> MonitoringMetadata { get; }

        void StartMonitoring();

        void StopMonitoring();
    }
}
