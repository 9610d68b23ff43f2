/*
 * Turns a kit configuration template file into final text by replacing the host, protocol, port
 * and application path placeholders with values supplied by the caller. The file is read again on
 * every call, so any change to it shows in the next result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;

namespace Ixriren.Framework.Deployment {
    public class KitConfiguration {

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string HOST_PLACEHOLDER = "$host$";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string PROTOCOL_PLACEHOLDER = "$protocol$";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string PORT_PLACEHOLDER = "$port$";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string APPLICATION_PATH_PLACEHOLDER = "$appname$";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string HTTP_PROTOCOL = "http";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        static readonly string HTTPS_PROTOCOL = "https";
        

        /// <summary>
        /// Only the path is stored; nothing is read or checked until ResolveConfiguration runs.
        /// </summary>
        public KitConfiguration(string fileName) {
            _fileName = fileName;
        }

        #region API to resolve the content of the file (read-only)

        public string ResolveConfiguration(string host, uint port, bool isHttps, string applicationPath) {
            return File.ReadAllText(_fileName)
                       .Replace(HOST_PLACEHOLDER, host)
                       .Replace(PROTOCOL_PLACEHOLDER, isHttps ? HTTPS_PROTOCOL : HTTP_PROTOCOL)
                       .Replace(PORT_PLACEHOLDER, port.ToString(CultureInfo.InvariantCulture))
                       .Replace(APPLICATION_PATH_PLACEHOLDER, applicationPath);
        }
        #endregion

        /// <summary>
        /// Path of the template file, fixed at construction.
        /// </summary>
        private string _fileName;
    }
}
