/*
 * Exercises the framework's trace listeners and flow logging through xUnit facts. Each listener is
 * attached alone to a fresh TraceSource from Source, so events reach only that listener. The file
 * listener is checked for platform-path expansion, rolling, lock-file waiting and error capture.
 * The event-log listener is checked against a file-backed store, and the mail listener against a
 * one-shot SMTP responder from ServeOneMail. Each test instance gets its own temp folder, which
 * the constructor creates and Dispose removes, and Dispose also clears ApplicationPlatform.Name.
 * RecordingLogSource accepts every level and category and keeps each line as "category: message"
 * for the LogFlow assertions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Threading;
using Xunit;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// A log source that keeps what it is given.
    /// </summary>
    internal class RecordingLogSource : ILogSource
    {
        /// <summary>
        /// Every entry, as "category: message", in the order logged; the LogFlow test reads it by
        /// index.
        /// </summary>
        public readonly List<string> Lines = new List<string>();

        public string Code { get { return "test"; } }

        public string Name { get { return "test"; } }

        public bool ShouldLogError { get { return true; } }

        public bool ShouldLogWarning { get { return true; } }

        public bool ShouldLogInformation { get { return true; } }

        public bool ShouldLogVerbose { get { return true; } }

        public bool ShouldLog(LogLevel level)
        {
            return true;
        }

        public bool ShouldLogCategory(string category)
        {
            return true;
        }

        /// <summary>
        /// The level is dropped, so tests can only check the category prefix and the text.
        /// </summary>
        public void Log(LogLevel level, string category, string message)
        {
            Lines.Add(category + ": " + message);
        }

        public void LogFormat(LogLevel level, string category, string format, params object[] args)
        {
            // Formats before delegating, so formatted and plain calls land in Lines the same way.
            Log(level, category, string.Format(format, args));
        }
    }

    /// <summary>
    /// Joining the "Platform" collection keeps these tests from running in parallel with others
    /// that set the static ApplicationPlatform.Name.
    /// </summary>
    [Collection("Platform")]
    public class LoggingTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test under the temp path; the GUID in "N" form keeps the name unique
        /// and free of dashes.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LoggingTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Resets the static platform name so a test that set it cannot leak into the next; the
            // recursive delete then removes whatever the test wrote.
            ApplicationPlatform.Name = null;
            Directory.Delete(_folder, true);
        }

        private static TraceSource Source(TraceListener listener)
        {
            var source = new TraceSource(Guid.NewGuid().ToString(), SourceLevels.All);
            // Removes the default listener a new TraceSource starts with, so only the given
            // listener sees the events; the GUID name gives each test its own source.
            source.Listeners.Clear();
            source.Listeners.Add(listener);
            return source;
        }

        [Fact]
        public void FileListenerWritesUnderThePlatformFolderAndRolls()
        {
            // A unique platform name gives a program-data path that no other run uses; the finally
            // deletes it.
            ApplicationPlatform.Name = "Tests-" + Guid.NewGuid().ToString("N");
            var data = ApplicationPlatform.GetProgramDataPath();
            try
            {
                // %APPPLATFORMDATA% is expected to expand to that program-data path, as the
                // FileName assertion checks; a 100-byte limit with three backups makes the ten
                // events roll the file repeatedly.
                var listener = new CustomFileTraceListener(Path.Combine("%APPPLATFORMDATA%", "logs", "app.log"))
                {
                    CreateDirectory = true,
                    Rolling = true,
                    MaxFileSize = 100,
                    MaxBackups = 3,
                    TraceOutputOptions = TraceOptions.ProcessId
                };
                var file = Path.Combine(data, "logs", "app.log");
                Assert.Equal(file, listener.FileName);

                var source = Source(listener);
                // Ten two-line warnings; the test expects the current file to start with the last
                // one, so earlier entries must have rolled out.
                for (var i = 0; i < 10; i++)
                    source.TraceEvent(TraceEventType.Warning, 1, "message " + i + "\nsecond line");

                Assert.False(listener.HasError);
                var lines = File.ReadAllLines(file);
                // Each entry starts with the process id, from TraceOptions.ProcessId, followed by
                // the level tag.
                Assert.StartsWith(Process.GetCurrentProcess().Id + " | WRN | ", lines[0]);
                Assert.EndsWith(" | message 9", lines[0]);
                // The second line of a message is written on its own line, indented with a tab.
                Assert.Equal("\tsecond line", lines[1]);
                // Backup numbers go before the extension; app.2.log must exist and app.3.log must
                // not.
                Assert.True(File.Exists(Path.Combine(data, "logs", "app.2.log")));
                Assert.False(File.Exists(Path.Combine(data, "logs", "app.3.log")));
                // No lock file may remain once writing is done.
                Assert.False(File.Exists(file + ".lck"));
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }

        [Fact]
        public void FileListenerWaitsForTheLockFile()
        {
            var file = Path.Combine(_folder, "locked.log");
            var listener = new CustomFileTraceListener(file);
            Task write;
            // While this handle holds the lock file the write must wait; LongRunning gives the
            // write its own thread so the blocking does not tie up a pool thread.
            using (new LockFileWaitHandle(file + ".lck"))
            {
                write = Task.Factory.StartNew(() => listener.WriteLine("after"), TaskCreationOptions.LongRunning);
                // Still blocked after 200 ms while the lock is held.
                Assert.False(write.Wait(200));
            }

            // Once the handle is disposed, the write must finish within 5 seconds.
            Assert.True(write.Wait(5000));
            Assert.Equal("after", File.ReadAllText(file).Trim());

            // A lock file left behind and dated an hour back is expected to be treated as stale,
            // so this write must not wait on it.
            File.WriteAllText(file + ".lck", "");
            File.SetLastWriteTimeUtc(file + ".lck", DateTime.UtcNow.AddHours(-1));
            Assert.True(Task.Factory.StartNew(() => listener.WriteLine("stale"), TaskCreationOptions.LongRunning).Wait(5000));
        }

        [Fact]
        public void AFailingWriteIsKeptInErrorAndNotThrown()
        {
            // The "missing" directory is never created and CreateDirectory is left unset, so every
            // write fails.
            var listener = new CustomFileTraceListener(Path.Combine(_folder, "missing", "app.log"));
            var source = Source(listener);
            // Two failing events, neither of which may throw out of TraceEvent.
            source.TraceEvent(TraceEventType.Error, 1, "lost");
            source.TraceEvent(TraceEventType.Error, 2, "lost too");

            Assert.True(listener.HasError);
            // Error keeps the exception from the failed write.
            Assert.IsType<DirectoryNotFoundException>(listener.Error);
        }

        [Fact]
        public void EventLogListenerWritesProblemsOnly()
        {
            // Saves the variable so the finally can restore it; the "local:" value points Mono's
            // EventLog at a file store inside the test folder.
            var previous = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE");
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(_folder, "eventlog"));
            try
            {
                var name = "test-" + Guid.NewGuid().ToString("N");
                // A unique source name lets the query below pick out this test's entries; with
                // IncludeIdentity off the message text stays exact.
                var source = Source(new CustomEventLogTraceListener(name) { IncludeIdentity = false });
                // The information event must not be written, which leaves the error as the single
                // entry.
                source.TraceEvent(TraceEventType.Information, 1, "ignored");
                source.TraceEvent(TraceEventType.Error, 2, "event message");

                // Reads back through the Application log, filtered to this source.
                var entries = new EventLog("Application").Entries.Cast<EventLogEntry>().Where(e => e.Source == name).ToList();
                Assert.Equal("event message", Assert.Single(entries).Message);
                Assert.Equal(EventLogEntryType.Error, entries[0].EntryType);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", previous);
            }
        }

        /// <summary>
        /// Answers a single SMTP connection and returns the message body. It greets with 220,
        /// answers 354 to DATA, 221 to QUIT and 250 to anything else. Port 0 lets the system pick a
        /// free port, which is read into port before the task starts so the caller can pass it on.
        /// </summary>
        private static Task<string> ServeOneMail(out int port)
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            // Started before returning, so a connection made right away is queued instead of
            // refused.
            server.Start();
            port = ((IPEndPoint)server.LocalEndpoint).Port;
            return Task.Run(() =>
            {
                var data = new StringBuilder();
                using (var client = server.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 test");
                    var inData = false;
                    for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        // Inside DATA, a lone "." ends the body and is acknowledged; every other
                        // line is kept.
                        if (inData)
                        {
                            inData = line != ".";
                            if (inData)
                                data.AppendLine(line);
                            else
                                writer.WriteLine("250 ok");
                        }
                        else if (line.StartsWith("DATA"))
                        {
                            inData = true;
                            writer.WriteLine("354 go");
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                        {
                            writer.WriteLine("250 ok");
                        }
                    }
                }

                // Listening stops after the one client, so the result is the body of that mail
                // only.
                server.Stop();
                return data.ToString();
            });
        }

        [Fact]
        public void MailListenerSendsProblemsToTheSmtpServer()
        {
            int port;
            var mail = ServeOneMail(out port);
            // Runs the "mail" child with the port and expects it to print nothing; the mail must
            // then reach the responder within 10 seconds.
            Assert.Equal("", Child.Run("mail", port.ToString()).Trim());
            Assert.True(mail.Wait(10000));
            Assert.Contains("ops@example.org", mail.Result);
            Assert.Contains("UnitTest", mail.Result);
            Assert.Contains("boom", mail.Result);
            Assert.DoesNotContain("not sent", mail.Result);

            // Without settings the listener does not throw on a critical event; instead it keeps a
            // CbpException in Error, with the asserted id.
            var unconfigured = new MailTraceListener();
            Source(unconfigured).TraceEvent(TraceEventType.Critical, 1, "nowhere");
            Assert.Equal("CBP52419", ((CbpException)unconfigured.Error).CbpErrorId);
        }

        private class NamelessCategory : LogCategory
        {
            /// <summary>
            /// Passes an empty name to the LogCategory constructor, which the last assertion
            /// expects to throw a CommonException.
            /// </summary>
            public NamelessCategory()
                : base("")
            {
            }

            public override string Category
            {
                get { return "none"; }
            }
        }

        [Fact]
        public void LogFlowWritesEnterParametersStepsAndExit()
        {
            var log = new RecordingLogSource();
            // The parameter factory supplies 2 and the body logs one step and returns 4. The flow
            // must return the body's result and write five lines, all prefixed "ApplicationFlow",
            // with the flow name first and the step third.
            var result = log.LogFlow<ApplicationFlowLogCategory, int>("compute", () => new object[] { 2 }, flow =>
            {
                flow.LogStep("half");
                return 4;
            }, null);

            Assert.Equal(4, result);
            Assert.Equal(5, log.Lines.Count);
            Assert.All(log.Lines, line => Assert.StartsWith("ApplicationFlow: ", line));
            Assert.Contains("compute", log.Lines[0]);
            Assert.Contains("half", log.Lines[2]);

            log.Lines.Clear();
            // An exception from the body propagates unchanged, and its message is still logged.
            Assert.Throws<InvalidOperationException>(() => log.LogFlow<CallingFlowLogCategory>("fails", flow => { throw new InvalidOperationException("bad"); }));
            Assert.Contains(log.Lines, line => line.Contains("bad"));

            Assert.Equal("CBP52417", Assert.Throws<CommonException>(() => new NamelessCategory()).CbpErrorId);
        }
    }
}
