/*
 * Packs a kit's product id, host, port, path segments and optional downloader options into one
 * separator-delimited string and parses it back. EncodeKitPath wraps the joined parts in
 * separators, so "P", "h", 80, ["a","b"] gives "~P~h~80~a~b~". Non-default options add an empty
 * part and then the options as a number, as in "~P~h~80~a~b~~2~". TryDecodeKitPath undoes this by
 * position: the first three parts, segments up to the first empty part, then at most one options
 * part.
 */
using CodeAnalysis = System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixriren.Framework.Deployment {
    public static class KitInstallerHelper {

        public static string KitPathSeparator { get { return KIT_PATH_SEPARATOR.ToString(); } }

        public static char KitPathSeparatorChar { get { return KIT_PATH_SEPARATOR; } }

        public static string EncodeKitPath(string productId, string host, uint port, IEnumerable<string> segments) {
            // Uses the default '~' separator and no options, so the result never has an options
            // tail.
            return EncodeKitPath(KIT_PATH_SEPARATOR, DownloaderOptions.None, productId, host, port, segments);
        }

        public static string EncodeKitPath(char separator, DownloaderOptions options, string productId, string host, uint port, IEnumerable<string> segments) {
            // The leading and trailing separators are what TryDecodeKitPath requires before it
            // splits.
            return separator + String.Join(separator.ToString(), EnumerateParts(productId, host, port, segments, options)) + separator;
        }
        
        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Should not raise the warning since it is a TrySomething method (To investigate)")]
        [Obsolete("This method does not provide the BravaRix options that may have been specified. Please prefer the use of the other signature.")]
        public static bool TryDecodeKitPath(string encoding, out string productId, out string host, out uint port, out IEnumerable<string> segments) {
            DownloaderOptions o;
            IList<string> l;
            // Forwards to the full overload with the default separator and drops the decoded
            // options.
            bool r = TryDecodeKitPath(encoding, KIT_PATH_SEPARATOR, out o, out productId, out host, out port, out l);
            segments = l;
            return r;
        }

        [CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Should not raise the warning since it is a TrySomething method (To investigate)")]
        public static bool TryDecodeKitPath(string encoding, char separator, out DownloaderOptions options, out string productId, out string host, out uint port, out IList<string> segments) {
            Check.CheckIsNotNull(encoding, () => Check.ThrowNull("encoding"));
            // Every out value gets a default first so all are assigned on each return path;
            // productId and host may still be filled when false is returned.
            options = DownloaderOptions.None;
            productId = String.Empty;
            host = String.Empty;
            port = 0;
            segments = null;
            // Both ends must be the separator; Split then yields an empty first and last part.
            if(   encoding.StartsWith(separator.ToString(), StringComparison.OrdinalIgnoreCase) 
               && encoding.EndsWith(separator.ToString(), StringComparison.OrdinalIgnoreCase)) {
                var parts = encoding.Split(separator);
                // Five parts is the shortest valid form: "~P~h~80~" splits to "", "P", "h", "80",
                // "".
                if(parts.Length >= 5) {
                    productId = parts[1];
                    host = parts[2];
                    if(uint.TryParse(parts[3], out port)) {
                        // Segments run from the fifth part up to the first empty part, which is
                        // either the trailing one or the marker before options.
                        segments = parts.Skip(4).TakeWhile(v => !String.IsNullOrEmpty(v)).ToList();
                        // For "~P~h~80~a~b~~2~" this skips a and b, skips the empty marker and
                        // takes "2". Without options nothing is left, giving null.
                        var rawOptions = parts.Skip(4).SkipWhile(v => !String.IsNullOrEmpty(v)).Skip(1).TakeWhile(v => !String.IsNullOrEmpty(v)).SingleOrDefault();
                        // No options part counts as success; otherwise the text must parse as a
                        // DownloaderOptions name or number.
                        return String.IsNullOrEmpty(rawOptions) || Enum.TryParse(rawOptions, out options);
                    }
                }
            }
            return false;
        }
        
        const char KIT_PATH_SEPARATOR = '~';
        
        /// <summary>
        /// The order of parts here is the order TryDecodeKitPath reads them back in.
        /// </summary>
        static IEnumerable<String> EnumerateParts(string kitId, string host, uint port, IEnumerable<string> segments, DownloaderOptions options) {
            yield return kitId;
            yield return host;
            yield return port.ToString(CultureInfo.InvariantCulture);
            foreach(var v in segments)
                yield return v;
            // The empty part marks where segments end and options begin.
            if(options != DownloaderOptions.None) {
                yield return String.Empty;
                yield return Convert.ToByte(options).ToString();
            }
        }
    }
}
