using System.Configuration;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Classe de base des éléments de configuration Ixriren. Cette classe définit un élément de configuration clé/valeur.
    /// </summary>
    public abstract class KeyedConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// La clé de l'élément de configuration.
        /// </summary>
        /// <returns>La clé correspondant à cet élément de configuration.</returns>
        public abstract object Key();
    }
}
