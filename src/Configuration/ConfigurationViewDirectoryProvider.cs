/*
 * Supplies the configuration documents found in one folder as a lazy sequence of XML elements, one
 * per file matching the extension, read only when View is enumerated.
 */
namespace Ixriren.Framework.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Linq;

    internal class ConfigurationViewDirectoryProvider : IConfigurationViewProvider
    {        
        private readonly string _root;
        
        private readonly string _ext;

        public ConfigurationViewDirectoryProvider(string root, string ext)
        {
            if (string.IsNullOrEmpty(root))
            {
                throw new ArgumentException("le chemin doit être spécifié", nameof(root));
            }

            if (string.IsNullOrEmpty(ext))
            {
                throw new ArgumentException("l'extension des fichiers doit être spécifiée", nameof(ext));
            }
            
            // A missing folder is only traced, not rejected, so the provider can still be built.
            if (!Directory.Exists(root))
            {                
                Trace.TraceInformation("configuration folder ('{0}') doesn't exist", root);
            }

            this._root = root;
            this._ext = ext;
        }

        public IEnumerable<XElement> View()
        {            
            // Rechecked at enumeration time; a missing folder yields an empty sequence.
            if (!Directory.Exists(this._root))
            {
                yield break;
            }

            // Subfolders are not searched, and a file that is not well-formed XML makes
            // XElement.Load throw during enumeration.
            var files = Directory.EnumerateFiles(this._root, "*" + this._ext, SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                yield return new XElement(XElement.Load(file));
            }
        }
    }
}
