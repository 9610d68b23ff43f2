/*
 * Binds a configuration section to a class with one string attribute, "version", which is read and
 * written through the inherited string indexer.
 */
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Configuration;

namespace Ixriren.Framework.Common
{
    public class FrameworkConfigurationSection : CommonConfigurationSection
    {
        /// <summary>
        /// The section URI.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="SECTION", Justification = "C'est une règle de nommage pour les constantes")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="URI", Justification = "C'est une règle de nommage pour les constantes")]
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="C'est une règle de nommage pour les constantes")]
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        public static readonly string SECTION_URI = "ixriren.framework.common/framework";

        /// <summary>
        /// The name given here is the XML attribute name, and it must match the key used by the
        /// indexer below.
        /// </summary>
        [ConfigurationProperty("version")]
        public string Version
        {
            // The cast expects the stored value to be a string or null.
            get { return (string)this["version"]; }
            // Setting the value changes only the in-memory section; the file changes only if the
            // owning configuration is later saved.
            set { this["version"] = value; }
        }
    }
}
