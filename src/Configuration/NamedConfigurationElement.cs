using System.Configuration;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Classe de base des éléments de configuration Ixriren. Cette classe ajoute une propriété "name".
    /// <code>
    /// public class UseCase01ConfigurationElement : NamedConfigurationElement
    /// {
    ///     // Propriété de base
    ///     public Int32 Port
    ///     {
    ///         get { return (Int32)this["port"]; }
    ///         set { this["port"] = value; }
    ///     }
    /// }    ///
    /// </code>
    /// </summary>
    public abstract class NamedConfigurationElement : KeyedConfigurationElement
    {
        /// <summary>
        /// Nom de l'élément de configuration.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public virtual string Name
        {
            // The "name" attribute is the required key of the element, so two elements in one
            // collection cannot share a name.
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Obtient le nom une fois borné ou encapsulé.
        /// </summary>
        /// <returns>La clé correspondant à cet élément de configuration.</returns>
        public override object Key()
        {
            // Key() returns the name unchanged, so KeyedConfigurationElement lookups match on the
            // exact name.
            return Name;
        }
    }
}
