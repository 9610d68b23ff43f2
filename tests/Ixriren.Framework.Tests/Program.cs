using System.Linq;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// Entry point of the child process some tests start: prints the arguments as the library's
    /// EnvironmentHelper gives them, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            foreach (var argument in EnvironmentHelper.GetCommandLineArgs().Skip(1))
                System.Console.WriteLine(argument);
        }
    }
}
