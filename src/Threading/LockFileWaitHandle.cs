using System;
using System.IO;
using System.Threading;

namespace Ixriren.Framework.Threading
{
    /// <summary>
    /// A lock shared by processes through a lock file: it is held while the file exists, created
    /// atomically by its owner and deleted when the owner disposes it.
    /// </summary>
    public class LockFileWaitHandle : IDisposable
    {
        private static readonly TimeSpan StaleAfter = TimeSpan.FromMinutes(1);

        private FileStream _lockFile;

        public LockFileWaitHandle(string lockFileName)
        {
            Check.ArgumentNotNullOrEmpty(lockFileName, "lockFileName");
            while (_lockFile == null)
            {
                try
                {
                    _lockFile = new FileStream(lockFileName, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);
                }
                catch (IOException e) when (!(e is DirectoryNotFoundException))
                {
                    // Held by another writer: wait for it to delete the file. A file left by a writer
                    // that died (only Windows deletes it then) is taken over once it is stale.
                    if (File.GetLastWriteTimeUtc(lockFileName) < DateTime.UtcNow - StaleAfter)
                    {
                        File.Delete(lockFileName);
                    }

                    Thread.Sleep(10);
                }
            }
        }

        public void Dispose()
        {
            var lockFile = Interlocked.Exchange(ref _lockFile, null);
            if (lockFile != null)
            {
                lockFile.Dispose();
            }
        }
    }
}
