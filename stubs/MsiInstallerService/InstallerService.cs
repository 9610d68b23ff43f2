// Stand-in for the MSI installer service's hubs (the maker's Windows service, not in the tree):
// the "Installer" hub's calls (GetVersion, SelfUpdate, Install, InstallationInProgress,
// InstallationLastError, Cancel) run for real with the shared install code (stubs/MsiInstall),
// and the install worker sends the "Installer" hub's progress events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixriren.MsiInstaller.Model;
using Newtonsoft.Json.Linq;

namespace Ixriren.StandIns
{
    internal sealed class InstallerService
    {
        private readonly object _lock = new object();

        private readonly int _stepDelay;

        private readonly Action<string, string, object[]> _broadcast;

        private Task _worker;

        private CancellationTokenSource _cancellation;

        private Exception _lastError;

        /// <param name="stepDelay">Milliseconds spent on each install step (a real install takes time).</param>
        /// <param name="broadcast">Sends a hub event (hub, method, arguments) to the clients.</param>
        public InstallerService(int stepDelay, Action<string, string, object[]> broadcast)
        {
            _stepDelay = stepDelay;
            _broadcast = broadcast;
        }

        /// <summary>
        /// Runs a hub method; the wire names are those MsiInstallerServiceClient calls.
        /// </summary>
        public JToken Dispatch(string hub, string method, JArray args)
        {
            if (!string.Equals(hub, MsiInstallerConstants.InstallerHubName, StringComparison.OrdinalIgnoreCase))
            {
                throw new MissingMethodException(hub, method);
            }
            switch (method)
            {
                case "GetVersion":
                    return GetVersion().ToString();
                case "SelfUpdate":
                    SelfUpdate((string)args[0]);
                    return null;
                case "Install":
                    Install(args[0].ToObject<List<MsiProduct>>(), (string)args[1]);
                    return null;
                case "InstallationInProgress":
                    return InstallationInProgress();
                case "InstallationLastError":
                    // The exception in Newtonsoft.Json's ISerializable shape, which the client rebuilds.
                    return _lastError == null ? JValue.CreateNull() : JToken.FromObject(_lastError);
                case "Cancel":
                    lock (_lock)
                    {
                        if (_cancellation != null)
                        {
                            _cancellation.Cancel();
                        }
                    }
                    return null;
                default:
                    throw new MissingMethodException(hub, method);
            }
        }

        /// <summary>
        /// The service's installed version (its record), else the version of this exe.
        /// </summary>
        private static Version GetVersion()
        {
            return PackageInstaller.InstalledVersion(MsiInstallerConstants.ServiceUpgradeCode) ?? typeof(InstallerService).Assembly.GetName().Version;
        }

        /// <summary>
        /// Installs the service's newer package over this one; the running service stays (it is
        /// the service the package would start), and answers with the newly recorded version.
        /// </summary>
        private void SelfUpdate(string msiFilePath)
        {
            lock (_lock)
            {
                if (InstallationInProgress())
                {
                    throw new InvalidOperationException("An installation is in progress.");
                }
                PackageInstaller.Install(Package.Load(msiFilePath), new Dictionary<string, string>(), false, count => { }, () => { });
            }
        }

        private bool InstallationInProgress()
        {
            return _worker != null && !_worker.IsCompleted;
        }

        private void Install(List<MsiProduct> products, string productIdToUninstall)
        {
            lock (_lock)
            {
                if (InstallationInProgress())
                {
                    throw new InvalidOperationException("An installation is in progress.");
                }
                _lastError = null;
                _cancellation = new CancellationTokenSource();
                CancellationToken cancellation = _cancellation.Token;
                _worker = Task.Run(() => Work(products, productIdToUninstall, cancellation));
            }
        }

        /// <summary>
        /// Uninstalls the product to uninstall, then installs each package in order; a failure
        /// (cancellation included) stops the rest and is sent as WorkerFailed, and WorkerCompleted
        /// always ends the work.
        /// </summary>
        private void Work(List<MsiProduct> products, string productIdToUninstall, CancellationToken cancellation)
        {
            string name = null;
            try
            {
                Send("WorkerInitializing");
                if (!string.IsNullOrEmpty(productIdToUninstall))
                {
                    PackageInstaller.Uninstall(productIdToUninstall);
                }
                foreach (MsiProduct product in products)
                {
                    name = Path.GetFileName(product.FileName);
                    Package package = Package.Load(product.FileName);
                    name = package.Name;
                    Send("WorkerBeginInstall", name);
                    Send("MsiBeginInstall", name);
                    PackageInstaller.Install(package, product.Parameters, true, count =>
                    {
                        Send("MsiSetMaximum", name, count);
                        Send("MsiSetIncrement", name, 1);
                        Send("MsiSetPosition", name, 0);
                    }, () =>
                    {
                        cancellation.ThrowIfCancellationRequested();
                        Thread.Sleep(_stepDelay);
                        Send("MsiStepForward", name);
                    });
                    Send("MsiEndInstall", name);
                    Send("WorkerEndInstall", name);
                }
            }
            catch (Exception e)
            {
                _lastError = e;
                Send("WorkerFailed", e, name);
            }
            Send("WorkerCompleted");
        }

        private void Send(string method, params object[] args)
        {
            _broadcast(MsiInstallerConstants.InstallerHubName, method, args);
        }
    }
}
