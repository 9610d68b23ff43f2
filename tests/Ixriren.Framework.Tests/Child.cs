/*
 * Used by tests that need a separate process. Run builds a command line for the current
 * executable, starts it with standard output redirected, and returns the text the child wrote.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// Runs the ChildProcess program (beside the tests) under the current runtime.
    /// </summary>
    internal static class Child
    {
        public static string Run(params string[] args)
        {
            // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path.
            var location = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Child).Assembly.CodeBase).LocalPath), "ChildProcess.exe");
            // Arguments are joined with single spaces and are not quoted, so an argument reaches
            // the child intact only if it has no spaces or quotes of its own.
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + location + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // Output is read to the end before waiting, so the child cannot block on a full
                // output pipe. The wait after that is capped at 30 seconds.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(30000);
                return output;
            }
        }
    }
}
