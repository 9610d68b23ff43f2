/*
 * Supplies configuration documents from several folders as one lazy sequence of XML elements,
 * folder by folder in the given order. The constructor checks its arguments and only traces
 * missing folders; View reads each folder's files when it is enumerated.
 */
namespace Ixriren.Framework.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    internal class ConfigurationViewDirectoriesProvider : IConfigurationViewProvider
    {
        private readonly IEnumerable<string> _roots;

        private readonly string _ext;

        public ConfigurationViewDirectoriesProvider(IEnumerable<string> roots, string ext)
        {
            if (roots == Enumerable.Empty<string>() || roots == null)
            {
                throw new ArgumentException("les chemins doivent être spécifié", nameof(roots));
            }

            if (string.IsNullOrEmpty(ext))
            {
                throw new ArgumentException("l'extension des fichiers doit être spécifiée", nameof(ext));
            }

            // Roots are materialized once, so the missing-folder check and later enumeration see
            // the same list.
            var dirs = roots as string[] ?? roots.ToArray();
            var directoriesNotFound = dirs.Where(root => !Directory.Exists(root));
            var notFoundAsArray = directoriesNotFound as string[] ?? directoriesNotFound.ToArray();
            if (notFoundAsArray.Any())
            {
                string s = string.Empty;
                string dossierExist = "es";
                // Builds singular or plural wording: one missing folder reads folder ('a') doesn't
                // exist, and two read folders ('a, b') don't exist.
                if (notFoundAsArray.Count() > 1)
                {
                    s = @"s";
                    dossierExist = string.Empty;
                }

                Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "configuration folder{0} ('{1}') do{2}n't exist", s, string.Join(", ", notFoundAsArray), dossierExist));
            }

            this._roots = dirs;
            this._ext = ext;
        }

        public IEnumerable<XElement> View()
        {
            return this._roots.SelectMany(this.ConfigurationFilesIn);
        }

        private IEnumerable<XElement> ConfigurationFilesIn(string root)
        {
            // Existence is rechecked at enumeration time, so a folder created after construction
            // is read, and one still missing adds nothing.
            if (!Directory.Exists(root))
            {
                yield break;
            }

            // Only files directly in the folder whose names end in the extension are loaded, and
            // each is copied into a new element.
            var files = Directory.EnumerateFiles(root, "*" + this._ext, SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                yield return new XElement(XElement.Load(file));
            }
        }
    }
}
