/*
 * Computes relative paths and containment by comparing the full forms of paths segment by segment,
 * ignoring case. Each extension method only unwraps FileSystemInfo or DirectoryInfo into a full
 * name and calls MakeRelativePath or IsSubpath. The class also copies a directory tree recursively
 * and runs code against a temporary file that is deleted afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System;

namespace Ixriren.Framework.IO
{
    public static class PathHelper
    {
        public static string MakeRelativePath(string path, string referenceDirectory)
        {
            if (referenceDirectory == null) throw new ArgumentNullException("referenceDirectory");
            if (path == null) throw new ArgumentNullException("path");
            // The reference goes through DirectoryInfo and the path through Path.GetFullPath, so
            // both are resolved against the current directory when they are relative.
            var referenceFullPath = new DirectoryInfo(referenceDirectory).FullName;
            var pathFullPath = Path.GetFullPath(path);
            // Paths on different roots, such as two drives, cannot be related, so the input path
            // is returned exactly as given, not in full form.
            if (string.Compare(Path.GetPathRoot(referenceFullPath), Path.GetPathRoot(pathFullPath), StringComparison.OrdinalIgnoreCase) != 0)
                return path;
            // Empty entries are dropped, so trailing or doubled separators add no segment; on
            // Windows the drive, e.g. "C:", is the first segment.
            var referenceFullPathParts = referenceFullPath.Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);
            var pathFullPathParts = pathFullPath.Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);
            // Counts the leading segments that are equal in both paths, stopping at the first
            // difference or at the end of the shorter path.
            var commonLength = referenceFullPathParts.TakeWhile((s, i) => pathFullPathParts.Length > i && string.Compare(pathFullPathParts[i], s, StringComparison.OrdinalIgnoreCase) == 0).Count();
            // Each reference segment past the common part becomes "..", followed by the remaining
            // segments of the path. Example: reference C:\a\b and path C:\a\c\d share 2 segments
            // (C:, a), which gives ..\c\d. A path equal to the reference gives an empty string.
            return string.Join(Path.DirectorySeparatorChar.ToString(), referenceFullPathParts.Skip(commonLength).Select(s => "..").Concat(pathFullPathParts.Skip(commonLength)));
        }

        public static bool IsSubpath(string subpath, string referenceDirectory)
        {
            // Null inputs reach Path.GetFullPath, which throws ArgumentNullException.
            var rootFullPath = Path.GetFullPath(referenceDirectory);
            var subpathFullPath = Path.GetFullPath(subpath);
            if (0 != string.Compare(Path.GetPathRoot(rootFullPath), Path.GetPathRoot(subpathFullPath), StringComparison.OrdinalIgnoreCase))
                return false;
            var rootFullPathParts = rootFullPath.Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);
            var subpathFullPathParts = subpathFullPath.Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);
            var commonLength = rootFullPathParts.TakeWhile((s, i) => subpathFullPathParts.Length > i && string.Compare(subpathFullPathParts[i], s, StringComparison.OrdinalIgnoreCase) == 0).Count();
            // True when every reference segment is matched, so a directory counts as inside
            // itself. Segments are compared whole, so C:\ab is not inside C:\a. Example: C:\a\b\c
            // under C:\a matches 2 of 2 segments and returns true.
            return commonLength == rootFullPathParts.Length;
        }

        public static string MakeRelativePathFrom(this FileSystemInfo that, string referenceDirectory)
        {
            Check.ArgumentNotNull(that, "that");
            return MakeRelativePath(that.FullName, referenceDirectory);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "on veut tester un dossier, pas un objet générique")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string MakeRelativePathFrom(this FileSystemInfo that, DirectoryInfo referenceDirectoryInfo)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(referenceDirectoryInfo, "referenceDirectoryInfo");
            return MakeRelativePath(that.FullName, referenceDirectoryInfo.FullName);
        }

        public static bool IsSubpathOf(this FileSystemInfo that, string referenceDirectory)
        {
            Check.ArgumentNotNull(that, "that");
            return IsSubpath(that.FullName, referenceDirectory);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "on veut tester un dossier, pas un objet générique")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool IsSubpathOf(this FileSystemInfo subpath, DirectoryInfo referenceInfo)
        {
            Check.ArgumentNotNull(subpath,  "subPath");
            Check.ArgumentNotNull(referenceInfo,  "referenceInfo");
            return IsSubpath(subpath.FullName, referenceInfo.FullName);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "on veut tester un dossier, pas un objet générique")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string MakeRelativePathTo(this DirectoryInfo that, string path)
        {
            Check.ArgumentNotNull(that, "that");
            // The argument order is reversed: the given path is made relative to this directory.
            return MakeRelativePath(path, that.FullName);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "on veut tester un dossier, pas un objet générique")]
        public static string MakeRelativePathTo(this DirectoryInfo that, FileSystemInfo fileSystemInfo)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(fileSystemInfo, "fileSystemInfo");
            return MakeRelativePath(fileSystemInfo.FullName, that.FullName);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "on veut tester un dossier, pas un objet générique")]
        public static bool ContainsPath(this DirectoryInfo that, string path)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(path, "path");
            // Containment means IsSubpath with this directory as the reference, so the directory
            // contains itself.
            return IsSubpath(path, that.FullName);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "on veut tester un dossier, pas un objet générique")]
        public static bool ContainsPath(this DirectoryInfo that, FileSystemInfo info)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(info, "info");
            return IsSubpath(info.FullName, that.FullName);
        }

        public static void CopyDirectory(string source, string target)
        {
            // A target that already exists is kept, so the copy merges into it.
            if (!Directory.Exists(target))
            {
                Directory.CreateDirectory(target);
            }

            var files = Directory.EnumerateFiles(source);
            foreach (var file in files)
            {
                // File.Copy without overwrite throws if the target already has a file of that
                // name; files copied before the throw stay in place.
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            
            var directories = Directory.EnumerateDirectories(source);
            foreach (var directory in directories)
            {
                // Recursion runs after the files of each level are copied, and each subdirectory
                // keeps its name under the target.
                CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)));
            }
        }

        public static void WithTempFile(Action<string> doIt)
        {
            Check.ArgumentNotNull(doIt, "doIt");
            // The action is wrapped in a function that returns a dummy true, so both overloads
            // share one temp-file lifecycle.
            WithTempFile(x => { doIt(x); return true; });
        }

        public static T WithTempFile<T>(Func<string, T> doIt)
        {
            Check.ArgumentNotNull(doIt, "doIt");
            // GetTempFileName creates an empty file on disk, so doIt receives a path that already
            // exists.
            var tempFileName = Path.GetTempFileName();
            try
            {
                return doIt(tempFileName);
            }
            finally
            {
                try
                {
                    // Deletion runs whether doIt returns or throws. The listed exception types are
                    // swallowed so cleanup does not replace doIt's result or exception, but other
                    // types, such as IOException, still propagate from this block.
                    File.Delete(tempFileName);
                }
                catch (UnauthorizedAccessException)
                { }
                catch (DirectoryNotFoundException)
                { }
                catch (PathTooLongException)
                { }
                catch (NotSupportedException)
                { }
                catch (ArgumentException)
                { }
            }
        }
    }
}
