/*
 * Lazily yields one XML element per listed file, in the given order.
 */
namespace Ixriren.Framework.Configuration
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Linq;

    internal class ConfigurationViewFileProvider : IConfigurationViewProvider
    {
        string[] _files;

        public ConfigurationViewFileProvider(params string[] files)
        {
            _files = files;
        }

        public IEnumerable<XElement> View()
        {
            foreach (var file in _files)
            {
                XElement elem = null;
                // Files that are not well-formed XML are skipped silently; other load errors, such
                // as a missing file, still propagate.
                try
                {
                    elem = new XElement(XElement.Load(file));
                }
                catch (XmlException)
                {
                }

                if (elem != null)
                {
                    yield return elem;
                }
            }           
        }
    }
}
