using System;
using System.Linq;
using System.Xml;
using System.Reflection;

namespace Ixriren.Framework.Xml
{
    // see http://msdn.microsoft.com/en-us/library/system.xml.xmlreader.resolveentity.aspx
    public class XmlEmbeddedResourceResolver : XmlUrlResolver
    {
        private Assembly _assembly;
        public XmlEmbeddedResourceResolver(Assembly assembly)
        {
            Check.ArgumentNotNull(assembly, "assembly");

            _assembly = assembly;
        }
        /// <summary>
        /// Matches only the last URI segment against the end of each resource name,
        /// case-insensitively, and takes the first hit; several resources ending the same way
        /// resolve to whichever is listed first, and no match throws InvalidOperationException.
        /// </summary>
        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            // retrieve the embedded resource as stream
            return _assembly.GetManifestResourceStream(
                // fetch the full resource name so we
                // load the embedded resource properly
                _assembly.GetManifestResourceNames().
                // assign the group where the final item part of ur i matches the end of the resorce name
                First(n => n.EndsWith(absoluteUri.Segments.Last(),
                    // ignore case
                    StringComparison.OrdinalIgnoreCase)));
        }
    }
}
