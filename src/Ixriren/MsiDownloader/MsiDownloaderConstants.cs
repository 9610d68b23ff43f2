using System;
using System.IO;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Constantes de l'utilitaire de téléchargement.
    /// </summary>
    internal static class MsiDownloaderConstants
    {
        private const string DOWNLOADER_TRACE_SOURCE = "Ixriren.MsiDownloader";

        private const string DOWNLOADER_LOG_FILE = @"Ixriren/IxrirenMsiDownloader/Downloader.log";

        /// <summary>
        /// Source de trace de l'utilitaire de téléchargement.
        /// </summary>
        public static string DownloaderTraceSourceName
        {
            get { return DOWNLOADER_TRACE_SOURCE; }
        }

        /// <summary>
        /// Retourne le nom du fichier de log de l'utilitaire de téléchargement.
        /// </summary>
        public static string DownloaderLogFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), DOWNLOADER_LOG_FILE); }
        }
    }
}
