// Stand-in for the standalone installer IxrirenMsiInstaller.exe (the maker's, not in the tree)
// that the MSI downloader downloads and runs: reads /WORKPATH:<folder>, /MSIARGS:NAME=VALUE
// (repeated) and /DEBUG:True, and <folder>/Products.xml (ProductDescription[], XmlSerializer),
// then installs each product's package <folder>/<MsiFileName> in order with the shared install
// code (stubs/MsiInstall). Exit code 0 on success, 1 on a failure (the error on stderr).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Ixriren.Framework.Deployment;

namespace Ixriren.StandIns
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Before any type of Ixriren.Framework is needed.
            Payloads.ResolveAssemblies();
            try
            {
                Run(args);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 1;
            }
        }

        private static void Run(string[] args)
        {
            string workPath = null;
            bool debug = false;
            var properties = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                string value = arg.Substring(colon + 1);
                switch (arg.Substring(0, colon + 1).ToUpperInvariant())
                {
                    case "/WORKPATH:":
                        workPath = value;
                        break;
                    case "/MSIARGS:":
                        int equal = value.IndexOf('=');
                        properties[value.Substring(0, equal)] = value.Substring(equal + 1);
                        break;
                    case "/DEBUG:":
                        debug = bool.Parse(value);
                        break;
                    default:
                        throw new ArgumentException("Unknown argument: " + arg);
                }
            }
            if (workPath == null)
            {
                throw new ArgumentException("/WORKPATH: is missing.");
            }

            foreach (ProductDescription product in ReadProducts(Path.Combine(workPath, "Products.xml")))
            {
                Package package = Package.Load(Path.Combine(workPath, product.MsiFileName));
                PackageInstaller.Install(package, properties, true, count =>
                {
                    if (debug)
                    {
                        Console.WriteLine("{0} {1} ({2}): {3} steps", package.Name, package.Version, product.MsiFileName, count);
                    }
                }, () => { });
            }
        }

        private static ProductDescription[] ReadProducts(string path)
        {
            using (Stream stream = File.OpenRead(path))
            {
                return (ProductDescription[])new XmlSerializer(typeof(ProductDescription[])).Deserialize(stream);
            }
        }
    }
}
