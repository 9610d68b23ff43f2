using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Usine de configurations.
    /// </summary>
    public static class ConfigurationFactory
    {
        /// <summary>
        /// Constante à destination des configuration file://.
        /// </summary>
        internal const string FILE_SCHEME = "FILE";

        /// <summary>
        /// Constante à destination des configuration http://.
        /// </summary>
        internal const string HTTP_SCHEME = "HTTP";

        /// <summary>
        /// Constante à destination des configuration https://.
        /// </summary>
        internal const string HTTPS_SCHEME = "HTTPS";

        /// <summary>
        /// Obtient une configuration à partir d'un chemin (absolu ou relatif)
        /// </summary>
        /// <param name="rootConfigPath">Chemin</param>
        /// <returns>Configuration</returns>
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads", Justification = "Cette surcharge a une implémentation légèrement différente de celle par URI")]
        public static IConfiguration GetConfiguration(string rootConfigPath)
        {
            // A null or empty path resolves to the "Config" folder under the application base
            // directory.
            var uri = GetAbsoluteConfigPath(rootConfigPath);

            switch (uri.Scheme.ToUpperInvariant())
            {
                case HTTP_SCHEME:
                case HTTPS_SCHEME:
                    return new ConfigurationHttpHandler(uri);
                case FILE_SCHEME:
                    // The original string is passed on, not the resolved URI, so the handler can
                    // tell that an empty path was given and skip the missing-directory check.
                    return new ConfigurationDirectoryHandler(rootConfigPath);
                default:
                    // Any scheme other than file, http or https, such as ftp, is rejected.
                    throw CommonException.Create_CONFIGURATION_BADURISCHEME(uri.Scheme);
            }
        }

        /// <summary>
        /// Obtient une configuration à partir d'un chemin absolu
        /// </summary>
        /// <param name="absoluteConfigPath">Chemin</param>
        /// <returns>Configuration</returns>
        public static IConfiguration GetConfiguration(Uri absoluteConfigPath)
        {
            // Unlike the string overload, no default path is applied: the URI must already be
            // absolute.
            Check.CheckIsNotNull(absoluteConfigPath, () => Check.ThrowNull("absoluteConfigPath"));

            // The scheme test ignores case, so "Http" and "HTTP" are treated alike.
            switch (absoluteConfigPath.Scheme.ToUpperInvariant())
            {
                case HTTP_SCHEME:
                case HTTPS_SCHEME:
                    return new ConfigurationHttpHandler(absoluteConfigPath);
                case FILE_SCHEME:
                    return new ConfigurationDirectoryHandler(absoluteConfigPath);
                default:
                    throw CommonException.Create_CONFIGURATION_BADURISCHEME(absoluteConfigPath.Scheme);
            }
        }

        /// <summary>
        /// Convertit un chemin relatif d'accès à la configuration en Uri absolu
        /// </summary>
        /// <param name="rootConfigPath">Chemin à convertir</param>
        public static Uri GetAbsoluteConfigPath(string rootConfigPath)
        {
            Uri parsedUri = ConvertToUri(rootConfigPath);

            // Pas de chemin, ou chemin vide
            if (parsedUri == null || string.IsNullOrEmpty(parsedUri.OriginalString))
            {
                // Default path
                return new Uri(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "./Config")));
            }

            // C'est un chemin relatif, ou un file path
            if (!parsedUri.IsAbsoluteUri)
            {
                // A relative path such as "../Config" is resolved against the application base
                // directory, not the current working directory.
                return new Uri(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, parsedUri.OriginalString)));
            }

            // Tout va bien, on retourne le chemin absolu
            return parsedUri;
        }

        private static Uri ConvertToUri(string value)
        {
            if (value == null)
            {
                return null;
            }

            Uri uri;
            // RelativeOrAbsolute lets plain relative paths through; only strings that fit neither
            // kind throw.
            if (Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
            {
                return uri;
            }

            throw CommonException.Create_CONFIGURATION_BADURI(value);
        }
    }
}
