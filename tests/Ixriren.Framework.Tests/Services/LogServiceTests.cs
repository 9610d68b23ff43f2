/*
 * Tests the hub's log service against a configuration written to a temporary folder, in which two
 * sources both send their entries to a RecordingListener. The configuration names that listener by
 * its assembly-qualified type and passes the per-test key as initializeData. The test never holds
 * the listener instance, so every instance records into a static list shared under that key, and
 * the tests read it back through Lines. Each test instance builds its own key, folder and hub, so
 * recorded lines from different tests never mix, and Dispose stops the hub before the folder goes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Log;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    /// <summary>
    /// Keeps the lines it is given, under the initializeData of its configuration.
    /// </summary>
    public class RecordingListener : TraceListener
    {
        /// <summary>
        /// Shared by every listener instance and by the static Lines reader; both use GetOrAdd, so
        /// whichever runs first creates the list and the other gets the same one.
        /// </summary>
        private static readonly ConcurrentDictionary<string, List<string>> Recorded = new ConcurrentDictionary<string, List<string>>();

        private readonly List<string> _lines;

        public RecordingListener(string key)
        {
            _lines = Recorded.GetOrAdd(key, k => new List<string>());
        }

        public static IList<string> Lines(string key)
        {
            return Recorded.GetOrAdd(key, k => new List<string>());
        }

        /// <summary>
        /// Partial writes are dropped, so each recorded entry is exactly one WriteLine or
        /// TraceEvent call.
        /// </summary>
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            _lines.Add(message);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Prefixes the event type's name, so a warning arrives as "Warning: " followed by the
            // text the log source formatted.
            _lines.Add(eventType + ": " + message);
        }
    }

    public class LogServiceTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, and the result is used in the
        /// listener name, the listener key and the hub name.
        /// </summary>
        private readonly string _key = Guid.NewGuid().ToString("N");
        private readonly ConfigFolder _folder;
        private readonly IHub _hub;

        public LogServiceTests()
        {
            var listener = "<listeners><add name=\"recorder-" + _key + "\" type=\"" + typeof(RecordingListener).AssemblyQualifiedName
                + "\" initializeData=\"" + _key + "\"/></listeners>";
            // Tests.Log takes Warning level and only the Db and Upgrade categories, while
            // Tests.Flow takes Info level with no category list; both share the one recording
            // listener.
            _folder = new ConfigFolder("<log><sources>"
                + "<source name=\"Tests.Log\" enabled=\"true\" level=\"Warning\" categories=\"Db, Upgrade\">" + listener + "</source>"
                + "<source name=\"Tests.Flow\" enabled=\"true\" level=\"Info\">" + listener + "</source>"
                + "</sources></log>");
            _hub = HubFactory.CreateInstance("log-" + _key, _folder.Path);
        }

        public void Dispose()
        {
            // Stops the hub while the folder holding its configuration still exists.
            _hub.Stop(null);
            _folder.Dispose();
        }

        private IList<string> Lines
        {
            get { return RecordingListener.Lines(_key); }
        }

        [Fact]
        public void ALogSourceWritesToTheListenersOfItsConfiguration()
        {
            var source = _hub.GetService<ILogService>().GetLogSource("Tests.Log");

            source.Log(LogLevel.Warning, "Db", "disk low");

            // The source writes its name, the category and the message joined by " | ", and the
            // listener adds the event type in front.
            Assert.Equal(new[] { "Warning: Tests.Log | Db | disk low" }, Lines);
        }

        [Theory]
        [InlineData(LogLevel.Error, "Upgrade", true)]
        [InlineData(LogLevel.Information, "Db", false)]
        [InlineData(LogLevel.Warning, "Network", false)]
        public void LevelAndCategoriesOfTheSourceFilterTheEntries(LogLevel level, string category, bool written)
        {
            var source = _hub.GetService<ILogService>().GetLogSource("Tests.Log");

            source.Log(level, category, "message");

            // Checks that the source's own filter answers agree with what actually reached the
            // listener. Error in Upgrade passes both filters, Information is below the Warning
            // level, and Network is not in the category list.
            Assert.Equal(written, source.ShouldLog(level) && source.ShouldLogCategory(category));
            Assert.Equal(written ? 1 : 0, Lines.Count);
        }

        [Fact]
        public void TheRootSourceIsReservedAndUnconfiguredSourcesAreSilent()
        {
            var logService = _hub.GetService<ILogService>();

            // "root" is refused with a LogException, while an unconfigured name still yields a
            // source, but one that does not even log errors.
            Assert.Throws<LogException>(() => logService.GetLogSource("root"));
            Assert.False(logService.GetLogSource("Tests.Unconfigured").ShouldLogError);
        }

        [Fact]
        public void AFlowLogsItsEnterStepsExceptionAndExit()
        {
            var source = _hub.GetService<ILogService>().GetLogSource("Tests.Flow");

            source.LogApplicationFlow("Install", flow => flow.LogStep("copying"));
            Assert.Throws<InvalidOperationException>(() => source.LogApplicationFlow("Launch", flow => { throw new InvalidOperationException("no exe"); }));

            // Install writes enter, step and exit (entries 0 to 2). Launch writes enter (3), an
            // error carrying the exception message (4) and exit (5), and the exception still
            // reaches the caller. Every entry uses the ApplicationFlow category.
            Assert.Equal(6, Lines.Count);
            Assert.All(Lines, l => Assert.Contains("Tests.Flow | ApplicationFlow | ", l));
            Assert.Contains("Install", Lines[0]);
            Assert.Contains("copying", Lines[1]);
            Assert.Contains("Install", Lines[2]);
            Assert.StartsWith("Error: ", Lines[4]);
            Assert.Contains("no exe", Lines[4]);
            Assert.Contains("Launch", Lines[5]);
        }
    }
}
