/*
 * Checks the path and file helpers against the real temporary folder. It covers relative paths and
 * containment by whole segments, a recursive directory copy, a temporary file that is removed
 * after use, recognition of managed binaries, and a folder watcher that reports a change. Folders
 * are named with a fresh GUID and deleted in finally blocks, so runs do not collide or leave files
 * behind.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ixriren.Framework.IO;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class FileTests
    {
        [Fact]
        public void PathHelperComparesWholeSegments()
        {
            var root = Path.Combine(Path.GetTempPath(), "a", "b");
            // From a/b to a/c/d.txt the common part is a, so the result climbs one level with ..
            // and then goes down into c.
            Assert.Equal(Path.Combine("..", "c", "d.txt"), PathHelper.MakeRelativePath(Path.Combine(Path.GetTempPath(), "a", "c", "d.txt"), root));
            Assert.Equal("", new DirectoryInfo(root).MakeRelativePathTo(root));
            Assert.True(PathHelper.IsSubpath(Path.Combine(root, "x"), root));
            // A plain prefix test would accept a/bx as being under a/b. Segments are compared
            // whole, so the helper refuses it.
            Assert.False(PathHelper.IsSubpath(root + "x", root));
            // Containment works in one direction only: the temporary folder is a parent of root,
            // not inside it.
            Assert.False(new DirectoryInfo(root).ContainsPath(Path.GetTempPath()));
        }

        [Fact]
        public void CopyDirectoryAndTempFiles()
        {
            var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var target = source + "-copy";
            try
            {
                Directory.CreateDirectory(Path.Combine(source, "sub"));
                File.WriteAllText(Path.Combine(source, "sub", "f.txt"), "content");
                PathHelper.CopyDirectory(source, target);
                Assert.Equal("content", File.ReadAllText(Path.Combine(target, "sub", "f.txt")));
            }
            finally
            {
                Directory.Delete(source, true);
                Directory.Delete(target, true);
            }

            // The function returns its path so the test can check that WithTempFile deleted the
            // file once the function had returned.
            var used = PathHelper.WithTempFile(file =>
            {
                File.WriteAllText(file, "x");
                return file;
            });
            Assert.False(File.Exists(used));
        }

        [Fact]
        public void IsAssemblyRecognisesManagedBinaries()
        {
            Assert.True(FileHelper.IsAssembly(new Uri(typeof(CbpException).Assembly.CodeBase).LocalPath));
            PathHelper.WithTempFile(file =>
            {
                // Two hundred zero bytes lack the headers of a managed binary, so the check
                // returns false without throwing.
                File.WriteAllBytes(file, new byte[200]);
                Assert.False(FileHelper.IsAssembly(file));
            });
        }

        [Fact]
        public void DomainFileWatcherReportsAFileWrittenInTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var watcher = new DomainFileWatcher("domain", folder, "*.config", TimeSpan.FromMilliseconds(100));
                // The first notification completes the task, and TrySetResult ignores any later
                // notifications from the same write.
                var seen = new TaskCompletionSource<string>();
                using (watcher.GetObservable().Subscribe(domain => seen.TrySetResult(domain)))
                {
                    File.WriteAllText(Path.Combine(folder, "app.config"), "x");
                    // The wait is bounded, so a missing notification fails the test instead of
                    // hanging it.
                    Assert.True(seen.Task.Wait(10000));
                    Assert.Equal("domain", seen.Task.Result);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
