/*
 * Runs the downloader program end to end against the local kits server and the installer service.
 * Each test adds kits to the shared environment and runs the program with parsed options: through
 * its presenter, or for Cancel through Main and its real window. It then checks the downloads the
 * server logged, the reports in order, and what ended up installed on disk and in the registry.
 * The constructor needs the service port free, removes any installed service and drains old
 * requests, while Dispose stops services through their pid files and clears the Program handlers.
 * Service processes are found through /proc and stopped with kill, so the tests need a host that
 * has both.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ixriren.Framework;
using Ixriren.Framework.Console;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.WindowsInstaller;
using Ixriren.Framework.Security.Cryptography;
using Ixriren.Framework.Services;
using Ixriren.MsiDownloader.Installer;
using Ixriren.MsiInstaller.Model;
using Ixriren.MsiInstaller.Model.Client;
using Microsoft.Win32;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// Install through the MSI installer service, end to end: the program (its presenter, or
    /// its window for Cancel) against the kits server and the installer service stand-ins. The
    /// program calls the service on its fixed address, localhost:8086 (MsiInstallerConstants):
    /// each test needs that port free, and stops every service it started or had deployed.
    /// </summary>
    [Collection(BravaRixCollection.NAME)]
    public sealed class ServiceInstallEndToEndTests : IDisposable
    {
        /// <summary>
        /// Name under which each run registers its hub; it is removed in finally blocks so the next
        /// run can create it again.
        /// </summary>
        private const string HUB_NAME = "Ixriren.MsiDownloader";
        /// <summary>
        /// Pid file a running service leaves in its working directory; Dispose looks for it both in
        /// the test folder and in the installed service folder.
        /// </summary>
        private const string PID_FILE = "IxrirenMsiInstallerService.pid";

        /// <summary>
        /// Key that records the service as installed: the upgrade code in braced uppercase form
        /// ("B" format) under this path. StartService writes ProductId and ProductVersion here, and
        /// RemoveService deletes the whole tree.
        /// </summary>
        private static readonly string ServiceRecord = @"SOFTWARE\StandIns\WindowsInstaller\UpgradeCodes\" + MsiInstallerConstants.ServiceUpgradeCode.ToString("B").ToUpperInvariant();

        /// <summary>
        /// Shared collection fixture: the kits server with its request log, and the program files
        /// folder the packages install into.
        /// </summary>
        private readonly KitsEnvironment _environment;

        // Working folder of the services the tests start themselves.
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // Where the service's package installs (and starts) it.
        private readonly string _serviceFolder;

        public ServiceInstallEndToEndTests(KitsEnvironment environment)
        {
            _environment = environment;
            _serviceFolder = Path.Combine(environment.ProgramFilesFolder, "Ixriren", "IxrirenMsiInstallerService");
            // A refused connection throws SocketException and leaves Connected false, so only a
            // real listener on the port fails the assertion.
            using (var client = new TcpClient())
            {
                try
                {
                    client.Connect(MsiInstallerConstants.ServiceDefaultHostName, MsiInstallerConstants.ServiceDefaultPort);
                }
                catch (SocketException)
                {
                }
                Assert.False(client.Connected, "Port " + MsiInstallerConstants.ServiceDefaultPort + " is in use: these tests run the installer service there, stop what listens on it");
            }
            Directory.CreateDirectory(_folder);
            // Every test starts with no service recorded or installed, whatever an earlier test
            // left.
            RemoveService();
            // Drains the request log so Downloads sees only the requests this test makes.
            _environment.TakeRequests();
        }

        public void Dispose()
        {
            // The test-started service runs from _folder, and the deployed one from
            // _serviceFolder; Stop does nothing where no pid file exists.
            Stop(Path.Combine(_folder, PID_FILE));
            Stop(Path.Combine(_serviceFolder, PID_FILE));
            RemoveService();
            // The folder is deleted only after its service has stopped, since that service uses it
            // as its working directory.
            Directory.Delete(_folder, true);
            // Only the Cancel test sets these handlers; clearing them keeps them from reaching
            // other tests of the collection.
            Program.GetCommandLineArgsHandler = null;
            Program.GetEntryAssemblyHandler = null;
            Program.NewMsiDownloaderFormHandler = null;
        }

        [Fact]
        public void AbsentServiceIsDeployedFromItsKitThenInstallsUninstallsAndTheProductIsLaunched()
        {
            // Installs SVCOLD first, with /NOEXEC, so that the main run has a product to
            // uninstall.
            _environment.AddKit("SVCOLD", "SVCOLD.msi", false, "<file name='old.txt'>old</file>");
            Assert.Empty(Run("/PRODUCTID:SVCOLD", "/STANDALONEINSTALLER:True", "/NOEXEC").Problems);
            Assert.NotNull(new WindowsInstallerHelper().GetProductInstalledVersion(_environment.UpgradeCode("SVCOLD")));
            _environment.AddKit("SVCAPP", "SVCAPP.msi", false,
                "<file name='SVCAPP.exe' payload='LaunchedProduct.exe' /><file name='Ixriren.Framework.dll' payload='Ixriren.Framework.dll' />"
                + "<registry key='SOFTWARE\\Ixriren\\Tests\\SVCAPP'><value name='UpgradeCode' value='[UpgradeCode]' /><value name='INSTALLDIR' value='[INSTALLDIR]' /></registry>");
            // Drops the first run's requests so the download list below covers only the SVCAPP
            // run.
            _environment.TakeRequests();

            var run = Run("/PRODUCTID:SVCAPP", "/STANDALONEINSTALLER:False", "/PRODUCTTOUNINSTALL:SVCOLD");

            Assert.Empty(run.Problems);
            // The service package comes first, then the installer, then the product's kit
            // configuration and package, and every download answers 200.
            Assert.Equal(new[]
            {
                "DownloadMsiInstaller?productId=" + MsiInstallerConstants.ServiceProductId + "&msiId=IxrirenMsiInstallerService.msi -> 200",
                "DownloadIxrirenMsiInstaller -> 200",
                "DownloadKitConfiguration?productId=SVCAPP -> 200",
                "DownloadMsiInstaller?productId=SVCAPP&msiId=SVCAPP.msi -> 200"
            }, Downloads());
            // The standalone installer installed and started the service, which then installed the product.
            Assert.True(IsService(int.Parse(File.ReadAllText(Path.Combine(_serviceFolder, PID_FILE)))));
            // Skip from the last ReportInstallation and TakeWhile up to ReportExecution isolate
            // the product's install phase, so reports of earlier phases and of execution are left
            // out.
            Assert.Equal(new[]
            {
                "ReportInstallation", "Text " + MsiDownloaderMessageConstants.LaunchingInstaller, "Text " + MsiDownloaderMessageConstants.InstallationInitialize,
                "Text " + MsiDownloaderMessageConstants.GetInstallationInstallProduct("SVCAPP product"), "Maximum 5", "Increment 1", "Position 0"
            }.Concat(Enumerable.Repeat("StepForward", 5)), run.Reports.Skip(run.Reports.LastIndexOf("ReportInstallation")).TakeWhile(r => r != "ReportExecution"));
            // SVCOLD, named by /PRODUCTTOUNINSTALL, is gone both from the installer's records and
            // from disk.
            Assert.Null(new WindowsInstallerHelper().GetProductInstalledVersion(_environment.UpgradeCode("SVCOLD")));
            Assert.False(Directory.Exists(Path.Combine(_environment.ProgramFilesFolder, "Ixriren", "Tests", "SVCOLD")));
            // The launch can finish after the run completes, so this polls for up to about 10 s
            // for the file the launched product leaves.
            Assert.True(WaitFor(() => File.Exists(Path.Combine(_environment.ProgramFilesFolder, "Ixriren", "Tests", "SVCAPP", "SVCAPP.args"))), "SVCAPP was not launched");
        }

        [Fact]
        public void OlderServiceIsUpdatedFromItsKitAndAFailedInstallIsReportedOnce()
        {
            // The service answers the version recorded for it, so from here on it acts as a 1.0
            // service.
            Assert.Equal(new Version(1, 0, 0, 0), StartService("1.0.0.0"));
            // A service before 2.0 gives neither the installation status nor cancellation: the
            // failure is the one its WorkerFailed event sent.
            File.WriteAllText(Path.Combine(_folder, "BAD.msi"), "<package productid='BAD' name='BAD' version='1.0' upgradecode='{" + Guid.NewGuid() + "}' installdir='BAD'><file name='a.exe' payload='Missing.exe' /></package>");
            var recorder = new Recorder();
            // The installer talks to the running service directly, with the test folder, which is
            // also the service's working directory.
            using (var installer = new MsiServiceInstaller(_folder, recorder, null))
            {
                Assert.False(installer.SupportsCancellation);
                // Record.Exception captures the failure without failing the test; with ?. a
                // missing exception fails Contains on null rather than with a
                // NullReferenceException.
                var error = Record.Exception(() => installer.Install(new[] { new ProductDescription { MsiFileName = "BAD.msi" } }, new Dictionary<string, string>()));
                Assert.Contains("Missing.exe", error?.Message);
            }
            // The failure came back only as the exception; nothing reached the recorder.
            Assert.Empty(recorder.Problems);
            _environment.AddKit("SVCBASE", "SVCBASE.msi", false, "<file name='base.txt'>[IISSERVERHOST]</file>");

            var run = Run("/PRODUCTID:SVCBASE", "/STANDALONEINSTALLER:False", "/NOEXEC");

            Assert.Empty(run.Problems);
            // No standalone installer: the running service took its newer package (SelfUpdate).
            Assert.Equal(new[]
            {
                "DownloadMsiInstaller?productId=" + MsiInstallerConstants.ServiceProductId + "&msiId=IxrirenMsiInstallerService.msi -> 200",
                "DownloadKitConfiguration?productId=SVCBASE -> 200",
                "DownloadMsiInstaller?productId=SVCBASE&msiId=SVCBASE.msi -> 200"
            }, Downloads());
            // The running 1.0 service has been replaced by the 2.0 one from the downloaded
            // package.
            Assert.Equal(new Version(2, 0, 0, 0), new WindowsInstallerHelper().GetProductInstalledVersion(MsiInstallerConstants.ServiceUpgradeCode));
            Assert.True(File.Exists(Path.Combine(_serviceFolder, "IxrirenMsiInstallerService.exe")));
            Assert.Equal("127.0.0.1", File.ReadAllText(Path.Combine(_environment.ProgramFilesFolder, "Ixriren", "Tests", "SVCBASE", "base.txt")));

            // The updated service gives the status: its last error is the step's error, once.
            _environment.AddKit("SVCBROKEN", "SVCBROKEN.msi", false, "<file name='SVCBROKEN.exe' payload='Missing.exe' />");
            // This package cannot install because its payload is missing.
            run = Run("/PRODUCTID:SVCBROKEN", "/STANDALONEINSTALLER:False");

            // Single proves the step's error is reported exactly once, not once more by a failure
            // event.
            Assert.Contains("Missing.exe", Assert.Single(run.Problems));
            // After the failed install, the execution phase never starts.
            Assert.DoesNotContain("ReportExecution", run.Reports);
        }

        /// <summary>
        /// The program's window, started as Main starts it: its Cancel button, clicked once the
        /// service has begun the product's install; the completion step only closes the window,
        /// so no error box waits for a click.
        /// </summary>
        [Fact]
        public void CancelButtonIsEnabledDuringTheServiceInstallOnlyAndCancelsIt()
        {
            // A 2.0 service supports cancellation; StartService passes it /STEPDELAY:30.
            StartService("2.0.0.0");
            // One hundred files make the install long enough to be cancelled while it runs.
            _environment.AddKit("SVCLONG", "SVCLONG.msi", false, string.Concat(Enumerable.Range(0, 100).Select(i => "<file name='f" + i + "'>x</file>")));
            var installText = MsiDownloaderMessageConstants.GetInstallationInstallProduct("SVCLONG product");
            var steps = new List<string>();
            var texts = new List<string>();
            // These are set by the completion handler on the UI thread and read after Main
            // returns.
            Task completed = null;
            int maximum = 0, position = 0;
            MsiDownloaderPresenter presenter = null;
            // With these handlers Main sees this assembly and these arguments, and builds the form
            // through this factory so the test can hook its private controls.
            Program.GetEntryAssemblyHandler = () => typeof(Program).Assembly;
            Program.GetCommandLineArgsHandler = () => new[] { "BravaRix.exe" }.Concat(Arguments("/PRODUCTID:SVCLONG", "/STANDALONEINSTALLER:False")).ToArray();
            Program.NewMsiDownloaderFormHandler = options =>
            {
                var form = new MsiDownloaderForm(options);
                // The private fields are read by reflection: renaming them in the form breaks this
                // test.
                presenter = Field<MsiDownloaderPresenter>(form, "_kitInstallerPresenter");
                var step = Field<Label>(form, "_lblStepText");
                var text = Field<Label>(form, "_lblStepProgressionText");
                var cancel = Field<Button>(form, "_butCancel");
                var bar = Field<ProgressBar>(form, "_progressBar");
                // Each step text is stored with Cancel's Enabled state at that moment, giving
                // entries such as "Installation True".
                step.TextChanged += (sender, e) => steps.Add(step.Text + " " + cancel.Enabled);
                text.TextChanged += (sender, e) =>
                {
                    texts.Add(text.Text);
                    // Once the install text shows, the click is queued with BeginInvoke so that it
                    // runs on the UI thread after this handler returns.
                    if (text.Text == installText)
                        form.BeginInvoke((Action)cancel.PerformClick);
                };
                // Replacing the completion step keeps any error box from waiting for a click; it
                // stores the task and the bar's state, then closes the form so Main can return.
                presenter.DoReportCompletionHandler = task => form.BeginInvoke((Action)(() =>
                {
                    completed = task;
                    maximum = bar.Maximum;
                    position = bar.Value;
                    form.Close();
                }));
                return form;
            };

            // Main starts with no synchronization context, as in a process of its own; the test's
            // context is restored in finally.
            var synchronizationContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                Assert.Equal(CbpConsoleErrorCode.Ok, Program.Main());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(synchronizationContext);
                // Removes the hub registered under the program's name so that later runs can
                // create it again.
                HubFactory.RemoveHub(HUB_NAME);
                // presenter stays null if the form was never built, and then there is no working
                // folder to delete.
                if (presenter != null)
                    Directory.Delete(presenter.Context.WorkingPath, true);
            }

            Assert.Equal(new[] { MsiDownloaderMessageConstants.Download + " False", MsiDownloaderMessageConstants.Installation + " True" }, steps);
            Assert.Contains(MsiDownloaderMessageConstants.InstallationInitialize, texts);
            Assert.Contains(installText, texts);
            Assert.Equal(101, maximum);
            // A position still under the maximum shows the install stopped before its last step.
            Assert.True(position < maximum, "The install was not cancelled");
            Assert.True(completed.IsFaulted);
            Assert.Null(new WindowsInstallerHelper().GetProductInstalledVersion(_environment.UpgradeCode("SVCLONG")));
        }

        /// <summary>
        /// Parses and checks the options as the program does, then builds the presenter and starts
        /// it as the window does when shown, and waits for the completion.
        /// </summary>
        private Recorder Run(params string[] arguments)
        {
            var options = new MsiDownloaderOptions();
            // Check validates the options, and the last delegate returns Ok without doing
            // anything, so only parsing and checking take place.
            Assert.Equal(CbpConsoleErrorCode.Ok, CbpConsole.Run(options, Arguments(arguments), MsiDownloaderOptions.Check, o => CbpConsoleErrorCode.Ok));
            var hub = HubConfigurator.CreateHub(HUB_NAME, new MsiDownloaderHubConfigurator());
            try
            {
                var recorder = new Recorder();
                // Start returns a disposable; this waits up to 90 s for ReportCompletion to set
                // the event.
                using (new MsiDownloaderPresenter(options, recorder).Start())
                {
                    Assert.True(recorder.Completed.Wait(TimeSpan.FromSeconds(90)), "The downloader did not complete");
                }
                // KeepAlive keeps the hub reachable until the presenter is done with it.
                GC.KeepAlive(hub);
                return recorder;
            }
            finally
            {
                HubFactory.RemoveHub(HUB_NAME);
            }
        }

        /// <summary>
        /// The arguments plus the server's; LOGIN/DOMAIN/PASSWORD, since this process has no
        /// BravaRix.exe.config and Mono's WCF cannot send the default Windows credentials.
        /// </summary>
        private string[] Arguments(params string[] arguments)
        {
            // The password goes as Base64 of its Unicode bytes encrypted by VolatileKeyCrypto.
            var password = Convert.ToBase64String(VolatileKeyCrypto.Crypt(Encoding.Unicode.GetBytes("pw")));
            // Host, port and application path point the program at the environment's kits server.
            return arguments.Concat(new[] { "/HOST:127.0.0.1", "/PORT:" + _environment.Port, "/APPPATH:kits", "/LOGIN:user", "/DOMAIN:DOM", "/PASSWORD:" + password }).ToArray();
        }

        private IEnumerable<string> Downloads()
        {
            // Keeps the log entries for .svc endpoints and cuts off everything through ".svc/" (5
            // characters), so ".../X.svc/DownloadKitConfiguration?productId=SVCBASE -> 200"
            // becomes "DownloadKitConfiguration?productId=SVCBASE -> 200".
            return _environment.TakeRequests().Where(r => r.Contains(".svc/")).Select(r => r.Substring(r.IndexOf(".svc/", StringComparison.Ordinal) + 5));
        }

        /// <summary>
        /// Records the service as installed in that version, starts it from the test's folder and
        /// gives the version it answers.
        /// </summary>
        private Version StartService(string version)
        {
            // The version recorded here is the one the service answers in GetVersion.
            using (var record = Registry.LocalMachine.CreateSubKey(ServiceRecord))
            {
                record.SetValue("ProductId", MsiInstallerConstants.ServiceProductId);
                record.SetValue("ProductVersion", version);
            }
            // Running it from the test folder puts its pid file where Dispose looks for it.
            var start = new ProcessStartInfo(Path.Combine(KitsEnvironment.BinFolder, "IxrirenMsiInstallerService.exe"), "/STEPDELAY:30")
            {
                UseShellExecute = false,
                WorkingDirectory = _folder
            };
            // Dispose only releases the process handle; the service keeps running.
            Process.Start(start).Dispose();
            // Retries every 250 ms while the service starts; once 60 attempts have failed (about
            // 15 s) the filter is false and the exception propagates.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (var client = new MsiInstallerServiceClient((IInstallerProgression)null, (ISystemProgression)null))
                    {
                        return client.GetVersion();
                    }
                }
                catch (Exception) when (attempt < 60)
                {
                    Thread.Sleep(250);
                }
            }
        }

        /// <summary>
        /// Stops the service of the pid file, as a service stop does (SIGTERM), killing it when
        /// it has not ended after 10 s.
        /// </summary>
        private static void Stop(string pidFile)
        {
            if (!File.Exists(pidFile))
                return;
            // The pid file is deleted first, so a second Stop for the same folder does nothing.
            var pid = int.Parse(File.ReadAllText(pidFile));
            File.Delete(pidFile);
            // The process is checked before signalling, since its id may have ended or been
            // reused.
            if (IsService(pid))
                Process.Start("kill", "-TERM " + pid).WaitForExit();
            // SIGKILL only when it is still alive after WaitFor's roughly 10 s.
            if (!WaitFor(() => !IsService(pid)))
                Process.Start("kill", "-KILL " + pid).WaitForExit();
        }

        /// <summary>
        /// Whether that process runs a service stand-in (not ended, nor its id reused since).
        /// </summary>
        private static bool IsService(int pid)
        {
            try
            {
                // A process that has ended has no /proc entry, and the resulting
                // FileNotFoundException or DirectoryNotFoundException is an IOException.
                return File.ReadAllText("/proc/" + pid + "/cmdline").Contains("IxrirenMsiInstallerService.exe");
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// No service recorded as installed, nor installed in the program files folder.
        /// </summary>
        private void RemoveService()
        {
            // With false, a missing key is not an error.
            Registry.LocalMachine.DeleteSubKeyTree(ServiceRecord, false);
            if (Directory.Exists(_serviceFolder))
                Directory.Delete(_serviceFolder, true);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Checks up to 100 times, 100 ms apart (about 10 s), then returns one last check.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        private static T Field<T>(object instance, string name)
        {
            // GetField returns null for a missing name, so a renamed field ends in a
            // NullReferenceException.
            return (T)instance.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance);
        }

        /// <summary>
        /// The window's part: what the presenter and the installer report, in order, with values.
        /// </summary>
        private sealed class Recorder : IMsiDownloaderProgression
        {
            /// <summary>
            /// The presenter and the installer report from other threads, so every Add takes the
            /// list's lock.
            /// </summary>
            public readonly List<string> Reports = new List<string>();
            public readonly ManualResetEventSlim Completed = new ManualResetEventSlim();

            public IEnumerable<string> Problems
            {
                // Returns a list copy so that callers do not enumerate the live list.
                get { return Reports.Where(r => r.StartsWith("ReportError", StringComparison.Ordinal) || r.StartsWith("ReportWarning", StringComparison.Ordinal)).ToList(); }
            }

            public void ReportDownload() { Add("ReportDownload"); }
            public void ReportInstallation() { Add("ReportInstallation"); }
            public void ReportExecution() { Add("ReportExecution"); }
            public void ReportWarning(string message) { Add("ReportWarning " + message); }
            public void ReportError(Exception exception) { Add("ReportError " + exception.Message); }
            /// <summary>
            /// Completion adds no report; it only sets the event Run waits on.
            /// </summary>
            public void ReportCompletion() { Completed.Set(); }
            public void SetProgressionText(string text) { Add("Text " + text); }
            public void SetMaximum(int value) { Add("Maximum " + value); }
            public void SetPosition(int value) { Add("Position " + value); }
            public void SetIncrement(int value) { Add("Increment " + value); }
            public void StepForward() { Add("StepForward"); }

            private void Add(string report)
            {
                lock (Reports)
                    Reports.Add(report);
            }
        }
    }
}
