// Stand-in for the files a Windows Installer package carries in its cabinets: the installer
// stand-ins carry them as embedded resources "payload/<file name>" (MsiInstall.props), or find
// them beside their own exe.
using System;
using System.IO;
using System.Reflection;

namespace Ixriren.StandIns
{
    internal static class Payloads
    {
        private const string Prefix = "payload/";

        /// <summary>
        /// Writes the payload to target, replacing the file (a new file, so that a running exe
        /// keeps its own); nothing to do when target is the payload file itself.
        /// </summary>
        public static void Place(string name, string target)
        {
            Assembly entry = Assembly.GetEntryAssembly();
            string beside = Path.Combine(Path.GetDirectoryName(entry.Location), name);
            if (string.Equals(Path.GetFullPath(beside), Path.GetFullPath(target), StringComparison.Ordinal))
            {
                return;
            }
            byte[] bytes = Read(name) ?? File.ReadAllBytes(beside);
            File.Delete(target);
            File.WriteAllBytes(target, bytes);
        }

        /// <summary>
        /// Loads the exe's own dependencies from its payloads when they are not beside it (the
        /// standalone installer is downloaded alone).
        /// </summary>
        public static void ResolveAssemblies()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                // Loaded once: a second copy would give other types of the same names.
                foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (loaded.FullName == e.Name)
                    {
                        return loaded;
                    }
                }
                byte[] bytes = Read(new AssemblyName(e.Name).Name + ".dll");
                return bytes == null ? null : Assembly.Load(bytes);
            };
        }

        private static byte[] Read(string name)
        {
            using (Stream resource = Assembly.GetEntryAssembly().GetManifestResourceStream(Prefix + name))
            {
                if (resource == null)
                {
                    return null;
                }
                var bytes = new MemoryStream();
                resource.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
