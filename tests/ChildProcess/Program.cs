using System.Diagnostics;
using System.Linq;
using Ixriren.Framework.Diagnostics;

namespace Ixriren.Framework.Tests.ChildProcess
{
    /// <summary>
    /// The child process some tests start, an entry assembly as a program's is: "mail port" traces
    /// through a MailTraceListener sending to that port and prints its error, if any; anything
    /// else prints the arguments as the library's EnvironmentHelper gives them, one a line.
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
}
