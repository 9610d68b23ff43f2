/*
 * Exercises CbpConsole.RunSafe, which fills an Options object from command-line arguments, runs an
 * optional check and the execute function, and turns failures into exit codes plus a printed
 * report. Also covers how CbpException parses its resource ids, and the colorized trace listener.
 * Run swaps Console.Out and Console.Error for string writers and restores them afterwards, so
 * these tests sit in the non-parallel Console collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Ixriren.Framework.Console;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Tools;
using Xunit;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// Tests that replace the process-wide console writers run alone.
    /// </summary>
    [CollectionDefinition("Console", DisableParallelization = true)]
    public class ConsoleCollection
    {
    }

    [Collection("Console")]
    public class ConsoleTests
    {
        public enum Mode
        {
            Fast,
            Slow
        }

        public class Options
        {
            public Options()
            {
                Others = new List<string>();
            }

            /// <summary>
            /// NAME must be given and may also be written as /N; its help text appears in the usage
            /// report.
            /// </summary>
            [CommandLineOption("NAME", Required = true, Help = "A name", Aliases = new[] { "N" })]
            public string Name { get; set; }

            [CommandLineOption("COUNT")]
            public int Count { get; set; }

            [CommandLineOption("V")]
            public bool Verbose { get; set; }

            /// <summary>
            /// Enum values are matched without regard to case, so slow parses as Slow.
            /// </summary>
            [CommandLineEnumOption("MODE", ParseCaseSensitive = false)]
            public Mode Mode { get; set; }

            /// <summary>
            /// These are positional parameters. The first bare argument goes to First, and all the
            /// rest are gathered into Others, which the constructor sets to an empty list.
            /// </summary>
            [CommandLineParameter("first", Index = 0)]
            public string First { get; set; }

            [CommandLineParameter("others", Index = 1, Required = false)]
            public List<string> Others { get; set; }
        }

        /// <summary>
        /// Captures everything RunSafe prints, standard output first and then standard error.
        /// Because output is set in finally, the text is available even if RunSafe throws.
        /// </summary>
        private static int Run(string[] args, Func<Options, int> execute, out string output, Action<Options> check = null)
        {
            var outWriter = new StringWriter();
            var errorWriter = new StringWriter();
            var oldOut = System.Console.Out;
            var oldError = System.Console.Error;
            System.Console.SetOut(outWriter);
            System.Console.SetError(errorWriter);
            try
            {
                // A null check is accepted, as most tests pass one.
                return CbpConsole.RunSafe(new Options(), args, check, execute);
            }
            finally
            {
                System.Console.SetOut(oldOut);
                System.Console.SetError(oldError);
                output = outWriter + errorWriter.ToString();
            }
        }

        [Fact]
        public void RunSafeRunsTheActionOnAGoodCommandLine()
        {
            string seen = null;
            // This call runs without redirection; only the exit code and the parsed name are
            // checked.
            var code = CbpConsole.RunSafe(new Options(), new[] { "/NAME:abc", "one" }, o => { seen = o.Name; return 0; });
            Assert.Equal(0, code);
            Assert.Equal("abc", seen);
        }

        [Fact]
        public void AMissingRequiredOptionGivesTheUsageCode()
        {
            var ran = false;
            string output;
            // Execute never runs when a required option is missing. The report names the option
            // and shows its /NAME:<value> form and its alias.
            Assert.Equal(CbpConsoleErrorCode.Usage, Run(new[] { "one" }, o => { ran = true; return 0; }, out output));
            Assert.False(ran);
            Assert.Contains("Code : CBP50148", output);
            Assert.Contains("'NAME'", output);
            Assert.Contains("/NAME:<value>", output);
            Assert.Contains("Alias : /N", output);
        }

        [Fact]
        public void OptionsAndParametersTakeEveryForm()
        {
            Options seen = null;
            string output;
            // Covers each option form: the alias with = and a quoted value, -- with :, a bare
            // flag, and a lowercase enum value. The 7 returned by execute becomes the exit code.
            var code = Run(new[] { "-N=\"a b\"", "--COUNT:3", "/V", "/MODE=slow", "one", "two", "three" }, o => { seen = o; return 7; }, out output);
            Assert.Equal(7, code);
            Assert.Equal("a b", seen.Name);
            Assert.Equal(3, seen.Count);
            Assert.True(seen.Verbose);
            Assert.Equal(Mode.Slow, seen.Mode);
            Assert.Equal("one", seen.First);
            Assert.Equal(new[] { "two", "three" }, seen.Others);
        }

        /// <summary>
        /// Each row gives the expected output text and then the arguments. The rows are an unknown
        /// option, a count that is not a number, NAME given twice, NAME without a value, and /?,
        /// which prints the parameter help. Every row ends with the Usage code.
        /// </summary>
        [Theory]
        [InlineData("Code : CBP50144", "/NAME:a", "/OTHER:1", "one")]
        [InlineData("Code : CBP50145", "/NAME:a", "/COUNT:x", "one")]
        [InlineData("Code : CBP50142", "/NAME:a", "/NAME:b", "one")]
        [InlineData("Code : CBP50143", "/NAME", "one")]
        [InlineData("Parameters :", "/?")]
        public void BadCommandLinesGiveTheUsageCode(string expected, params string[] args)
        {
            var ran = false;
            string output;
            Assert.Equal(CbpConsoleErrorCode.Usage, Run(args, o => { ran = true; return 0; }, out output));
            Assert.False(ran);
            Assert.Contains(expected, output);
            Assert.Contains("Usage : ", output);
        }

        [Fact]
        public void FailuresInCheckOrExecuteGiveTheExceptionCode()
        {
            string output;
            // An exception thrown from execute gives the Exception code. The report shows its
            // message and then, indented under the French heading, each inner exception.
            Assert.Equal(CbpConsoleErrorCode.Exception, Run(new[] { "/NAME:a", "one" }, o => { throw new InvalidOperationException("broken", new ArgumentException("inner")); }, out output));
            Assert.Contains("Exception : broken", output);
            Assert.Contains("Pile des exceptions :", output);
            Assert.Contains("\n  Exception : inner", output);

            // Here the check function throws a CbpException, which is also reported with its id
            // and the Exception code.
            Assert.Equal(CbpConsoleErrorCode.Exception, Run(new[] { "/NAME:a", "one" }, o => 0, out output, o => new OptionStringBuilder("wrong")));
            Assert.Contains("Code : CBP50115", output);
        }

        [Fact]
        public void CbpExceptionReadsItsIdCauseAndToDoFromTheResourceId()
        {
            // The id, cause and to-do text come from the resource the constructor looks up. The
            // cause is formatted with the rejected value and doubles as Message.
            var error = Assert.Throws<CbpException>(() => new OptionStringBuilder("wrong"));
            Assert.Equal("CBP50115", error.CbpErrorId);
            Assert.Equal("Invalid key for OptionString. Must be a number. Value: wrong", error.Cause);
            Assert.Equal(error.Cause, error.Message);
            Assert.Equal("Check the option string.", error.ToDo);
            Assert.Equal("DbOptionStringBuilder()", error.FailedAction);
            // Is compares only the id before the first semicolon.
            Assert.True(error.Is("CBP50115;\"other\";\"text\""));

            // Resource ids take the form ID;"cause";"to do". Here the cause Outer {0} is formatted
            // with the trailing argument 1, the string here is the failed action, and the inner
            // exception is a plain Exception that wraps error.
            var outer = new CbpException("OUTER;\"Outer {0}\";\"\"", "here", new Exception("plain", error), 1);
            // Contains searches the whole inner chain for a matching id, passing through the plain
            // Exception.
            Assert.True(outer.Contains("CBP50115"));
            Assert.False(outer.Contains("CBP00000"));
            Assert.Equal("Outer 1", outer.Cause);
            // ToString shows the type and cause, the id, the failed action and the inner
            // exception's id.
            var text = new CbpException("OUTER;\"Outer {0}\";\"\"", "here", error, 1).ToString();
            Assert.Contains("Ixriren.Framework.CbpException: Outer 1", text);
            Assert.Contains(": OUTER", text);
            Assert.Contains(": here", text);
            Assert.Contains("CBP50115", text);

            // A text with no cause part is kept whole as the id and reported as malformed.
            var malformed = new CbpException("X", "there");
            Assert.Equal("X", malformed.CbpErrorId);
            Assert.Equal("Malformed exception ID : X", malformed.Cause);
        }

        [Fact]
        public void ColorizedConsoleListenerWritesTracesToTheConsole()
        {
            var writer = new StringWriter();
            var oldOut = System.Console.Out;
            System.Console.SetOut(writer);
            try
            {
                // A fresh source name keeps other sources' trace settings out of the test, and
                // SourceLevels.All lets both events through.
                var source = new TraceSource(Guid.NewGuid().ToString(), SourceLevels.All);
                source.Listeners.Add(new ColorizedConsoleTraceListener());
                source.TraceEvent(TraceEventType.Error, 3, "red line");
                source.TraceEvent(TraceEventType.Information, 4, "cyan line");
            }
            finally
            {
                System.Console.SetOut(oldOut);
            }

            // Each event is written to Console.Out as its type, id and message; the assertions
            // check only the text.
            Assert.Contains(" Error: 3 : red line", writer.ToString());
            Assert.Contains(" Information: 4 : cyan line", writer.ToString());
        }
    }
}
