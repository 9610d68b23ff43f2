using System;

namespace Ixriren.Framework.Deployment {
    /// <summary>
    /// Options of the downloader, carried by the kit path as their byte value.
    /// </summary>
    [Flags]
    public enum DownloaderOptions : byte {
        None = 0,
        InstallWithStandalone = 1,
        NoExecution = 2
    }
}
