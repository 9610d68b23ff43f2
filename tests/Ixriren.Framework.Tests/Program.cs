using System.Diagnostics;
using System.Linq;
using Ixriren.Framework.Diagnostics;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// Entry point of the child process some tests start, where the test assembly is the entry
    /// assembly as a program's is: "mail port" traces through a MailTraceListener sending to that
    /// port and prints its error, if any; anything else prints the arguments as the library's
    /// EnvironmentHelper gives them, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "mail")
            {
                var listener = new MailTraceListener
                {
                    SmtpPort = int.Parse(args[1]),
                    FromAddress = "app@example.org",
                    ToAddress = "ops@example.org;dev@example.org",
                    SubjectLineStarter = "UnitTest",
                    IncludeEnvironmentInfo = true
                };
                listener.TraceEvent(new TraceEventCache(), "child", TraceEventType.Information, 1, "not sent");
                listener.TraceEvent(new TraceEventCache(), "child", TraceEventType.Error, 5, "boom");
                System.Console.WriteLine(listener.Error);
                return;
            }

            foreach (var argument in EnvironmentHelper.GetCommandLineArgs().Skip(1))
                System.Console.WriteLine(argument);
        }
    }

    /// <summary>
    /// Runs the test assembly as a child process under the current runtime.
    /// </summary>
    internal static class Child
    {
        public static string Run(params string[] args)
        {
            var location = new System.Uri(typeof(Program).Assembly.CodeBase).LocalPath;
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + location + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(30000);
                return output;
            }
        }
    }
}
