using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Helper for configurations.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Remove the assembly version in all declared configuration sections type, recursively, in the provided XML element
        /// </summary>
        /// <param name="element">XML element in which to remove version if present</param>
        private static void RemoveVersionInTypeAttribute(XElement element)
        {
            Check.ArgumentNotNull(element, "element");
            // The XPath starts with "//", so it searches the whole document from its root, not
            // just this element.
            foreach (var typeAttribute in from XElement section in (IEnumerable)element.XPathEvaluate("//section[@type]")
                                    let attribut = section.Attribute("type")
                                    where attribut != null && attribut.Value != null
                                    select attribut)
            {
                var splittedType = typeAttribute.Value.Split(',');
                // Only types with more than two comma parts whose first part starts with
                // "ixriren" are trimmed, e.g. "Ixriren.A, Ixriren.B, Version=1.0" becomes
                // "Ixriren.A, Ixriren.B".
                if (splittedType.Count<String>() > 2 && splittedType.First<String>().StartsWith("ixriren", StringComparison.OrdinalIgnoreCase))
                {
                    typeAttribute.Value = splittedType.Take(2).Aggregate((x, y) => x + "," + y);
                }
            }
        }

        /// <summary>
        /// Remove the assembly version of declared configuration sections in the provided configuration file
        /// </summary>
        /// <param name="filePath">Path to the XML configuration file</param>
        public static void RemoveVersionInConfigurationFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                XDocument doc = XDocument.Load(filePath);
                RemoveVersionInTypeAttribute(doc.Root);
                // The file is overwritten in place; a missing file is skipped.
                doc.Save(filePath);
            }
        }

        /// <summary>
        /// Determines if the folder contains the common folder (used for synchronization)
        /// </summary>
        /// <param name="folder">The folder.</param>
        public static bool HasCommonFolder(string folder)
        {
            return Directory.Exists(CommonFolder(folder));
        }

        /// <summary>
        /// Gets the common folder path (used for synchronization)
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <returns></returns>
        public static string CommonFolder(string folder)
        {
            return Path.Combine(folder, ConfigurationConstants.CommonConfigurationRelativeFolder);
        }
    }
}
