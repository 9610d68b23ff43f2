using System;
using System.IO;

namespace Ixriren.MsiDownloader
{
    internal static class StreamExtensions
    {
        private const int BUFFER_SIZE = 81920;

        private const double MEGABYTE = 1024 * 1024;

        /// <summary>
        /// Copies source into destination and shows the size copied so far under label; with a
        /// known size (greater than 0) the progress bar goes from 0 to 100 %. progression may be
        /// null.
        /// </summary>
        internal static void CopyToWithProgress(this Stream source, Stream destination, IMsiDownloaderProgression progression, string label, long size)
        {
            if (progression != null && size > 0)
            {
                progression.SetMaximum(100);
                progression.SetPosition(0);
            }

            var buffer = new byte[BUFFER_SIZE];
            long copied = 0;
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, read);
                copied += read;

                if (progression != null)
                {
                    progression.SetProgressionText(MsiDownloaderMessageConstants.GetDownloadingMsi(label, MsiDownloaderMessageConstants.GetMegaByte(Math.Round(copied / MEGABYTE, 1))));
                    if (size > 0)
                    {
                        progression.SetPosition((int)Math.Min(100, copied * 100 / size));
                    }
                }
            }
        }
    }
}
