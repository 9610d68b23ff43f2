using Ixriren.Framework.Console;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class ConsoleTests
    {
        public class Options
        {
            [CommandLineOption("NAME", Required = true, Help = "A name")]
            public string Name { get; set; }
        }

        [Fact]
        public void RunSafeRunsTheActionOnAGoodCommandLine()
        {
            string seen = null;
            var code = CbpConsole.RunSafe(new Options(), new[] { "/NAME:abc" }, o => { seen = o.Name; return 0; });
            Assert.Equal(0, code);
            Assert.Equal("abc", seen);
        }
    }
}
