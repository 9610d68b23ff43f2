/*
 * Wraps any object in a CommandLine<T> and returns it as an ICommandLine.
 */
namespace Ixriren.Framework.Console
{
    internal class CommandLineFactory
    {
        public static ICommandLine Create<T>(T commandLine)
        {
            return new CommandLine<T>(commandLine);
        }
    }
}
