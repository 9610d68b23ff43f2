/*
 * Reads kit definitions from the XML files at the top level of one directory. An XML file counts
 * as published only when a file with the same name and a .configuration extension sits beside it.
 * Kits are read through KitHelper.TryGetKit, and unreadable files are dropped rather than
 * reported. Every property and lookup enumerates and parses the files again, so results follow the
 * directory's current state.
 */
using CodeAnalysis = System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework.Deployment {
    public class KitsDirectory {

        [CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string XML_SEARCH_PATTERN = "*.xml";

        [CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string CONFIGURATION_FILE_EXTENSION = "configuration";

        /// <summary>
        /// DirectoryInfo does not require the directory to exist; AllXmlFileNames checks that.
        /// </summary>
        public KitsDirectory(string directory) {
            _directory = new DirectoryInfo(directory);
        }

        #region API to retrieve Kits (read-only)

        /// <summary>
        /// Files that do not read as a kit are skipped quietly; when several files share a
        /// ProductId, WithoutDuplicates leaves them all out.
        /// </summary>
        public IEnumerable<IKit> PublishedKits => AllXmlFileNamesWithConfiguration.Select(f => {
                    IKit kit;
                    Exception e;
                    // A file that fails to read as a kit becomes null here and is removed by the
                    // Where that follows.
                    return KitHelper.TryGetKit(f, true, out kit, out e) ? kit : null;
                }).Where(k => k != null).WithoutDuplicates(k => k.ProductId);

        #endregion

        #region Helpers to retrieve files in the Kits directory (read-only)

        /// <summary>
        /// A missing directory yields no files instead of throwing.
        /// </summary>
        internal IEnumerable<string> AllXmlFileNames => _directory.Exists ? _directory.EnumerateFiles(XML_SEARCH_PATTERN, SearchOption.TopDirectoryOnly).Select(f => f.FullName) : Enumerable.Empty<string>();

        internal IEnumerable<string> AllXmlFileNamesWithConfiguration => AllXmlFileNames.Where(f => HasConfiguration(f));

        /// <summary>
        /// Unlike PublishedKits, this does not require a configuration file and passes null instead
        /// of true as TryGetKit's second argument.
        /// </summary>
        internal IEnumerable<IKit> AllKits => AllXmlFileNames.Select(f => {
                    IKit kit;
                    Exception e;
                    return KitHelper.TryGetKit(f, null, out kit, out e) ? kit : null;
                }).Where(k => k != null).WithoutDuplicates(k => k.ProductId);

        #endregion

        #region Helpers to retrieve the files of published Kits

        /// <summary>
        /// The product id is compared ignoring case.
        /// </summary>
        public string GetPublishedKitFile(string productId) {
            var q = AllXmlFileNamesWithConfiguration.Where(f => {
                IKit kit;
                Exception e;
                return KitHelper.TryGetKit(f, true, out kit, out e) && String.Compare(productId, kit.ProductId, StringComparison.OrdinalIgnoreCase) == 0;
            });
            // Single throws InvalidOperationException when no file or more than one file matches;
            // both cases are reported as an unknown product id, with the original exception as the
            // inner exception.
            try {
                return q.Single();
            } catch(InvalidOperationException e) {
                throw DeploymentException.Create_UnknownProductId(productId, e);
            }
        }

        public string GetPublishedKitConfigurationFile(string productId) {
            // For example, "kits\a.xml" gives "kits\a.configuration", the same sibling file
            // HasConfiguration checks for.
            return Path.ChangeExtension(GetPublishedKitFile(productId), CONFIGURATION_FILE_EXTENSION);
        }

        [CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "productId", Justification = "Temporary, work in progress...")]
        public string GetPublishedKitMsiFile(string productId, string msiId) {
            // msiId is used as a file search pattern in the top directory. Single throws
            // InvalidOperationException, without wrapping, if no file or several files match.
            return _directory.EnumerateFiles(msiId, SearchOption.TopDirectoryOnly).Single().FullName;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Publication test: the XML path with its extension changed to .configuration must exist.
        /// </summary>
        static bool HasConfiguration(string fileName) { return File.Exists(Path.ChangeExtension(fileName, CONFIGURATION_FILE_EXTENSION)); }

        #endregion

        /// <summary>
        /// Directory that every lookup enumerates; set once in the constructor.
        /// </summary>
        DirectoryInfo _directory;
    }
}
