using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// The tests that use the program's hub run one after the other.
    /// </summary>
    [CollectionDefinition(NAME)]
    public class BravaRixCollection : ICollectionFixture<KitsEnvironment>
    {
        public const string NAME = "BravaRix";
    }

    /// <summary>
    /// What the program needs around it: a kits server stand-in on a free port serving a copy of
    /// the sample kits folder and the standalone installer stand-in (downloader options 1: install
    /// with the standalone installer), and a registry and program files folder of their own, set
    /// for this process and the installers and products it starts.
    /// </summary>
    public sealed class KitsEnvironment : IDisposable
    {
        /// <summary>
        /// The tests' output folder, where the stand-ins and the sample kits are (the tests run in
        /// the test host's AppDomain, whose base directory is the host's).
        /// </summary>
        internal static readonly string BinFolder = Path.GetDirectoryName(typeof(KitsEnvironment).Assembly.Location);

        private readonly Process _server;
        private readonly ConcurrentQueue<string> _requests = new ConcurrentQueue<string>();

        public KitsEnvironment()
        {
            Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            KitsFolder = Path.Combine(Folder, "kits");
            ProgramFilesFolder = Path.Combine(Folder, "programs");
            Directory.CreateDirectory(KitsFolder);
            foreach (var file in Directory.GetFiles(Path.Combine(BinFolder, "kits")))
            {
                File.Copy(file, Path.Combine(KitsFolder, Path.GetFileName(file)));
            }
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Environment.SetEnvironmentVariable("ProgramFiles", ProgramFilesFolder);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo(Path.Combine(BinFolder, "KitsServer.exe"),
                string.Format("/FOLDER:\"{0}\" /PORT:{1} /APPPATH:kits /OPTIONS:1 /INSTALLER:\"{2}\"", KitsFolder, Port, Path.Combine(BinFolder, "IxrirenMsiInstaller.exe")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            var listening = new ManualResetEventSlim();
            _server = new Process { StartInfo = start };
            _server.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("Listening on", StringComparison.Ordinal))
                    listening.Set();
                else if (e.Data != null)
                    _requests.Enqueue(e.Data);
            };
            _server.Start();
            _server.BeginOutputReadLine();
            Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "The kits server did not start");
        }

        public string Folder { get; private set; }

        public string KitsFolder { get; private set; }

        public string ProgramFilesFolder { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// The requests the server answered since the last call ("GET url -> status").
        /// </summary>
        public IList<string> TakeRequests()
        {
            var requests = new List<string>();
            string request;
            while (_requests.TryDequeue(out request))
                requests.Add(request);
            return requests;
        }

        /// <summary>
        /// Adds a kit to the served folder: its kit XML, its configuration and its package.
        /// </summary>
        public void AddKit(string productId, string msiFileName, bool debug, string package)
        {
            File.WriteAllText(Path.Combine(KitsFolder, productId + ".xml"), string.Format(
                "<DOCUMENT><PRODUCT id='{0}' name='{0} product' upgradecode='{1:B}' productcode='{2:B}' productversion='1.0.0.0' distribution='Tests' published='true'>"
                + "<INSTALLERS><INSTALLER filename='{3}' /></INSTALLERS></PRODUCT></DOCUMENT>", productId, UpgradeCode(productId), Guid.NewGuid(), msiFileName));
            File.WriteAllText(Path.Combine(KitsFolder, productId + ".configuration"), string.Format(
                "<applicationConfigurations><msiDownloader debug='{0}' /></applicationConfigurations>", debug ? "true" : "false"));
            File.WriteAllText(Path.Combine(KitsFolder, msiFileName), string.Format(
                "<package productid='{0}' name='{0} product' version='1.0.0.0' productcode='{1:B}' upgradecode='{2}' installdir='Ixriren\\Tests\\{0}'>{3}</package>",
                productId, Guid.NewGuid(), UpgradeCode(productId).ToString("B").ToUpperInvariant(), package));
        }

        /// <summary>
        /// One upgrade code per product id, for the kit and its package alike.
        /// </summary>
        public Guid UpgradeCode(string productId)
        {
            Guid upgradeCode;
            if (!_upgradeCodes.TryGetValue(productId, out upgradeCode))
                _upgradeCodes[productId] = upgradeCode = Guid.NewGuid();
            return upgradeCode;
        }

        private readonly Dictionary<string, Guid> _upgradeCodes = new Dictionary<string, Guid>();

        public void Dispose()
        {
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
