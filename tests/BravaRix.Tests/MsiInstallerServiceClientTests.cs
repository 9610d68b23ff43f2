using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ixriren.MsiInstaller.Model;
using Ixriren.MsiInstaller.Model.Client;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// The installer service client against the service stand-in, started on a free port with
    /// its own registry (MONO_REGISTRY_PATH) and program files folder.
    /// </summary>
    public sealed class MsiInstallerServiceClientTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly int _port;
        private readonly Process _service;

        public MsiInstallerServiceClientTests()
        {
            Directory.CreateDirectory(_folder);
            // Binding to port 0 lets the system pick a free port. The listener is stopped so the
            // service can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo(Path.Combine(KitsEnvironment.BinFolder, "IxrirenMsiInstallerService.exe"),
                "/PORT:" + _port + " /STEPDELAY:100") { UseShellExecute = false, WorkingDirectory = _folder };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_folder, "registry");
            start.EnvironmentVariables["ProgramFiles"] = Path.Combine(_folder, "programs");
            _service = Process.Start(start);
        }

        public void Dispose()
        {
            // The test's SIGTERM may already have ended the service, so it is killed only if it is
            // still running.
            if (!_service.HasExited)
            {
                _service.Kill();
            }
            // The folder is deleted only after the process has exited, so none of its files are
            // still open by the service.
            _service.WaitForExit();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ClientInstallsThroughTheServiceWithProgressErrorsCancelAndShutdown()
        {
            var events = new Events();
            using (MsiInstallerServiceClient client = Connect(events))
            {
                Assert.Equal(new Version(2, 0, 0, 0), client.GetVersion());
                Assert.True(client.SupportsInstallationStatus && client.SupportsCancellation);

                // The package file's content [IISSERVERHOST] is replaced by the product parameter
                // that Products sets to "srv", which the file check below confirms.
                client.Install(Products(Package("GOOD", "<file name='host.txt'>[IISSERVERHOST]</file>")), string.Empty);
                events.WaitFor("WorkerCompleted");
                // This is the full event order for a one-file package: the maximum is 2, the
                // position is reset to 0, and StepForward is reported twice.
                Assert.Equal(new[] { "WorkerInitializing", "WorkerBeginInstall GOOD", "MsiBeginInstall GOOD", "MsiSetMaximum GOOD 2",
                    "MsiSetIncrement GOOD 1", "MsiSetPosition GOOD 0", "MsiStepForward GOOD", "MsiStepForward GOOD", "MsiEndInstall GOOD",
                    "WorkerEndInstall GOOD", "WorkerCompleted" }, events.Take());
                Assert.False(client.InstallationInProgress());
                Assert.Null(client.InstallationLastError());
                Assert.Equal("srv", File.ReadAllText(Path.Combine(_folder, "programs", "GOOD", "host.txt")));

                client.Install(Products(Package("BAD", "<file name='a.exe' payload='Missing.exe'/>")), string.Empty);
                events.WaitFor("WorkerCompleted");
                // Failure events read "WorkerFailed BAD <message>", and the message names the
                // missing payload.
                Assert.Contains(events.Take(), e => e.StartsWith("WorkerFailed BAD ", StringComparison.Ordinal) && e.Contains("Missing.exe"));
                Assert.Contains("Missing.exe", client.InstallationLastError().Message);

                // The package has fifty files, and Cancel is sent right after Install.
                client.Install(Products(Package("LONG", string.Concat(Enumerable.Range(0, 50).Select(i => "<file name='" + i + "'/>")))), string.Empty);
                client.Cancel();
                events.WaitFor("WorkerCompleted");
                // GOOD's single file gave two steps, so a complete LONG install would give 51.
                // Fewer steps show that the install stopped early.
                Assert.True(events.Take().Count(e => e == "MsiStepForward LONG") < 51);
                // A cancelled install leaves an exception as its last error.
                Assert.IsAssignableFrom<Exception>(client.InstallationLastError());

                // SIGTERM is sent through the kill command, and the service must report Shutdown
                // to its client before exiting.
                Process.Start("kill", "-TERM " + _service.Id).WaitForExit();
                events.WaitFor("Shutdown");
            }
            Assert.True(_service.WaitForExit(30000), "The service did not exit");
        }

        private MsiInstallerServiceClient Connect(Events events)
        {
            // This retries while the service starts, with up to 40 failures 250 ms apart (about 10
            // seconds). On the 41st failure the filter is false, so the exception propagates.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new MsiInstallerServiceClient("localhost", _port, events, events);
                }
                catch (Exception) when (attempt < 40)
                {
                    Thread.Sleep(250);
                }
            }
        }

        private string Package(string id, string content)
        {
            string path = Path.Combine(_folder, id + ".msi");
            // Each package gets a new upgrade code, and its install folder is named after its id.
            File.WriteAllText(path, "<package productid='" + id + "' name='" + id + "' version='1.0' upgradecode='{" + Guid.NewGuid()
                + "}' installdir='" + id + "'>" + content + "</package>");
            return path;
        }

        private static List<MsiProduct> Products(string package)
        {
            var product = new MsiProduct { FileName = package };
            // The product parameter supplies the value for the package's [IISSERVERHOST]
            // placeholder.
            product.Parameters.Add("IISSERVERHOST", "srv");
            return new List<MsiProduct> { product };
        }

        /// <summary>
        /// Records the service's events, as "Method arguments".
        /// </summary>
        private sealed class Events : IInstallerProgression, ISystemProgression
        {
            private readonly List<string> _events = new List<string>();

            public void WaitFor(string name)
            {
                lock (_events)
                {
                    // PulseAll wakes the wait on every new event, so the loop checks again for the
                    // wanted name. Each wait allows 30 seconds before the assertion fails.
                    // Monitor.Wait releases the lock so Add can run meanwhile.
                    while (!_events.Contains(name))
                    {
                        Assert.True(Monitor.Wait(_events, TimeSpan.FromSeconds(30)), "No " + name);
                    }
                }
            }

            public List<string> Take()
            {
                lock (_events)
                {
                    // A copy is returned and the list cleared. Without the clear, a later
                    // WaitFor("WorkerCompleted") would return at once on the previous install's
                    // event.
                    var taken = new List<string>(_events);
                    _events.Clear();
                    return taken;
                }
            }

            private void Add(string name, params object[] args)
            {
                lock (_events)
                {
                    // The name and arguments are joined with spaces, so Add("MsiSetMaximum",
                    // "GOOD", 2) gives "MsiSetMaximum GOOD 2".
                    _events.Add(string.Join(" ", new object[] { name }.Concat(args)));
                    // This wakes every WaitFor blocked in Monitor.Wait on the same list.
                    Monitor.PulseAll(_events);
                }
            }

            public void WorkerInitializing() { Add("WorkerInitializing"); }
            public void WorkerBeginInstall(string name) { Add("WorkerBeginInstall", name); }
            public void WorkerEndInstall(string name) { Add("WorkerEndInstall", name); }
            public void WorkerCompleted() { Add("WorkerCompleted"); }
            public void WorkerFailed(Exception exception, string name) { Add("WorkerFailed", name, exception.Message); }
            public void MsiBeginInstall(string name) { Add("MsiBeginInstall", name); }
            public void MsiEndInstall(string name) { Add("MsiEndInstall", name); }
            public void MsiSetIncrement(string name, int value) { Add("MsiSetIncrement", name, value); }
            public void MsiSetMaximum(string name, int value) { Add("MsiSetMaximum", name, value); }
            public void MsiSetPosition(string name, int value) { Add("MsiSetPosition", name, value); }
            public void MsiStepForward(string name) { Add("MsiStepForward", name); }
            public void Shutdown() { Add("Shutdown"); }
        }
    }
}
