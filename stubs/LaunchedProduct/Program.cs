// Stand-in for the product the MSI downloader launches after the install (a kit's main product,
// placed by its package, e.g. SAMPLEAPP.exe): records the arguments it got, read through the
// project's own EnvironmentHelper.GetCommandLineArgs() (so /SECURED= is decoded), one a line, in
// "<its file name>.args" beside itself (SAMPLEAPP.exe writes SAMPLEAPP.args).
using System.IO;
using System.Linq;
using System.Reflection;
using Ixriren.Framework;

namespace Ixriren.StandIns
{
    internal static class Program
    {
        private static void Main()
        {
            string record = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".args");
            // Written aside then moved, so that a reader never sees half a record.
            File.WriteAllLines(record + ".tmp", EnvironmentHelper.GetCommandLineArgs().Skip(1));
            File.Delete(record);
            File.Move(record + ".tmp", record);
        }
    }
}
