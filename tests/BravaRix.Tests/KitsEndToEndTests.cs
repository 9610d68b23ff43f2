using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ixriren.Framework;
using Ixriren.Framework.Console;
using Ixriren.Framework.Security.Cryptography;
using Ixriren.Framework.Services;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// Download, install with the standalone installer and launch, end to end: the
    /// program's hub and presenter, started as the window starts them, against the kits server
    /// and the installer stand-ins. The options carry LOGIN/DOMAIN/PASSWORD: this process has no
    /// BravaRix.exe.config, and Mono's WCF cannot send the default Windows credentials.
    /// </summary>
    [Collection(BravaRixCollection.NAME)]
    public sealed class KitsEndToEndTests : IDisposable
    {
        /// <summary>
        /// This is the same hub name used by ProgramTests and PromptTests. Tests in the same xunit
        /// collection do not run in parallel, so they never hold this name at the same time.
        /// </summary>
        private const string HUB_NAME = "Ixriren.MsiDownloader";

        private readonly KitsEnvironment _environment;

        // The hub factory keeps weak references only.
        private readonly IHub _hub;

        public KitsEndToEndTests(KitsEnvironment environment)
        {
            _environment = environment;
            _hub = HubConfigurator.CreateHub(HUB_NAME, new MsiDownloaderHubConfigurator());
            // This drains the requests logged by earlier tests, so each assertion on TakeRequests
            // sees only the calls made here.
            _environment.TakeRequests();
        }

        public void Dispose()
        {
            HubFactory.RemoveHub(HUB_NAME);
            // The NOMSI test expects the level raised to Verbose, so it is put back to Information
            // for the next test.
            DownloaderTraceSource.Instance.Switch.Level = SourceLevels.Information;
        }

        [Fact]
        public void SampleKitIsDownloadedInstalledAndLaunchedWithItsParameters()
        {
            // SAMPLEBASE has no executable of its own.
            var run = Run("/PRODUCTID:SAMPLEBASE", "/STANDALONEINSTALLER:True", "/NOEXEC");
            Assert.Empty(run.Problems);
            // The installed text file carries the server location with this run's port, which
            // shows the install used this server.
            Assert.Equal("Sample base 1.0.0.0 for http://127.0.0.1:" + _environment.Port + "/kits",
                File.ReadAllText(Path.Combine(_environment.ProgramFilesFolder, "Ixriren", "Samples", "SAMPLEBASE", "SAMPLEBASE.txt")));
            // This drops SAMPLEBASE's requests so the list below holds only SAMPLEAPP's calls.
            _environment.TakeRequests();

            // The server's options choose the standalone installer; SAMPLEBASE is installed now.
            var parameters = Convert.ToBase64String(Encoding.UTF8.GetBytes("/USER:Zoé\0/MODE:a b"));
            run = Run("/PRODUCTID:SAMPLEAPP", "/APPPARAMS:" + parameters);

            Assert.Empty(run.Problems);
            Assert.Equal(new[] { "SAMPLEAPP" }, run.KitProducts);
            // Only service calls are kept, with everything up to and including ".svc/" (five
            // characters) removed. For example, ".../KitsDownloaderService.svc/BravaRixOptions ->
            // 200" becomes "BravaRixOptions -> 200".
            var downloads = _environment.TakeRequests().Where(r => r.Contains(".svc/")).Select(r => r.Substring(r.IndexOf(".svc/", StringComparison.Ordinal) + 5));
            Assert.Equal(new[]
            {
                "BravaRixOptions -> 200",
                "DownloadIxrirenMsiInstaller -> 200",
                "DownloadKitConfiguration?productId=SAMPLEAPP -> 200",
                "DownloadMsiInstaller?productId=SAMPLEAPP&msiId=SAMPLEAPP.msi -> 200"
            }, downloads);
            // The launched product writes its arguments file after the run completes, so the file
            // is polled for rather than read at once.
            Assert.Equal(new[] { "/USER:Zoé", "/MODE:a b" }, WaitForLines(Path.Combine(_environment.ProgramFilesFolder, "Ixriren", "Samples", "SAMPLEAPP", "SAMPLEAPP.args")));
        }

        [Fact]
        public void KitWithoutMsiFileNameStopsTheDownloadAfterItsDebugFlagRaisedTheTraceLevel()
        {
            // The kit's MSI file name is blank, and by the test name the true argument is its
            // debug flag. The assertions below check both the error and the raised trace level.
            _environment.AddKit("NOMSI", " ", true, string.Empty);

            var run = Run("/PRODUCTID:NOMSI");

            // The download stops before any MSI request is made.
            Assert.IsType<DependencyException>(run.Error);
            Assert.Equal(SourceLevels.Verbose, DownloaderTraceSource.Instance.Switch.Level);
            Assert.DoesNotContain(_environment.TakeRequests(), r => r.Contains("DownloadMsiInstaller"));
        }

        [Fact]
        public void FailingStandaloneInstallerIsTheInstallationError()
        {
            // The payload file does not exist, so the standalone installer fails on this kit.
            _environment.AddKit("BROKEN", "BROKEN.msi", false, "<file name='BROKEN.exe' payload='Missing.exe' />");

            var run = Run("/PRODUCTID:BROKEN");

            // The "as" cast with "?." yields null for any other exception type, so a wrong error
            // fails the equality check instead of throwing.
            Assert.Equal("KIT00003", (run.Error as CbpException)?.CbpErrorId);
            // A failed install must never reach the execution step.
            Assert.DoesNotContain("ReportExecution", run.Reports);
        }

        [Fact]
        public void NoExecLaunchesNothingAndAMissingExecutableIsAWarning()
        {
            _environment.AddKit("LAUNCHME", "LAUNCHME.msi", false,
                "<file name='LAUNCHME.exe' payload='LaunchedProduct.exe' /><file name='Ixriren.Framework.dll' payload='Ixriren.Framework.dll' />"
                + "<registry key='SOFTWARE\\Ixriren\\Tests\\LAUNCHME'><value name='UpgradeCode' value='[UpgradeCode]' /><value name='INSTALLDIR' value='[INSTALLDIR]' /></registry>");
            var installDir = Path.Combine(_environment.ProgramFilesFolder, "Ixriren", "Tests", "LAUNCHME");

            // /NOEXEC installs the kit without launching it.
            var run = Run("/PRODUCTID:LAUNCHME", "/NOEXEC");

            Assert.Null(run.Error);
            Assert.True(File.Exists(Path.Combine(installDir, "LAUNCHME.exe")));
            Assert.DoesNotContain("ReportExecution", run.Reports);

            // The second run finds the product already installed and asks for an executable id
            // that was never installed.
            run = Run("/PRODUCTID:LAUNCHME", "/EXEID:OTHER");

            // Two warnings are expected in this order: the product is already installed, and no
            // executable was found in the install folder.
            Assert.Equal(new[] { "ReportWarning " + MsiDownloaderMessageConstants.AlreadyInstalled, "ReportWarning " + MsiDownloaderMessageConstants.GetExecutionWarning(MsiDownloaderMessageConstants.GetExecutableNotFound(installDir)) },
                run.Problems);
            // This gives any wrongly launched process time to write its arguments file before the
            // file's absence is checked.
            Thread.Sleep(1000);
            Assert.False(File.Exists(Path.Combine(installDir, "LAUNCHME.args")));
        }

        /// <summary>
        /// Parses and checks the options as the program does, then builds the presenter and starts
        /// it as the window does when shown, and waits for the completion.
        /// </summary>
        private Recorder Run(params string[] arguments)
        {
            // The password goes on the command line encrypted and in base64, the form the options
            // check decodes.
            var password = Convert.ToBase64String(VolatileKeyCrypto.Crypt(Encoding.Unicode.GetBytes("pw")));
            var options = new MsiDownloaderOptions();
            // The arguments are parsed and checked as the program parses them. The last delegate
            // returns Ok without doing anything, so only the parse and the check are tested here,
            // and the options object ends up filled.
            Assert.Equal(CbpConsoleErrorCode.Ok, CbpConsole.Run(options, arguments.Concat(new[]
            {
                "/HOST:127.0.0.1", "/PORT:" + _environment.Port, "/APPPATH:kits", "/LOGIN:user", "/DOMAIN:DOM", "/PASSWORD:" + password
            }).ToArray(), MsiDownloaderOptions.Check, o => CbpConsoleErrorCode.Ok));

            var recorder = new Recorder();
            var presenter = new MsiDownloaderPresenter(options, recorder);
            // Start returns a disposable, which is released only after completion has been
            // signalled or the 60-second wait has failed.
            using (presenter.Start())
            {
                Assert.True(recorder.Completed.Wait(TimeSpan.FromSeconds(60)), "The downloader did not complete");
            }
            // The context may hold no kit products, and then KitProducts stays null.
            recorder.KitProducts = presenter.Context.KitProducts?.Select(p => p.ProductId).ToArray();
            return recorder;
        }

        private static string[] WaitForLines(string file)
        {
            // This polls for up to 100 × 200 ms, about 20 seconds. If the file still does not
            // exist, ReadAllLines throws and the test fails.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
                Thread.Sleep(200);
            return File.ReadAllLines(file);
        }

        /// <summary>
        /// The window's part: what the presenter reports, in order.
        /// </summary>
        private sealed class Recorder : IMsiDownloaderProgression
        {
            /// <summary>
            /// The presenter reports from its own threads, so every append goes through Add's lock.
            /// </summary>
            public readonly List<string> Reports = new List<string>();
            public readonly ManualResetEventSlim Completed = new ManualResetEventSlim();

            public Exception Error { get; private set; }

            public string[] KitProducts { get; set; }

            public IEnumerable<string> Problems
            {
                // ReportError is stored without its message, so an error appears here as the bare
                // "ReportError".
                get { return Reports.Where(r => r.StartsWith("ReportError", StringComparison.Ordinal) || r.StartsWith("ReportWarning", StringComparison.Ordinal)); }
            }

            public void ReportDownload() { Add("ReportDownload"); }

            public void ReportInstallation() { Add("ReportInstallation"); }

            public void ReportExecution() { Add("ReportExecution"); }

            public void ReportWarning(string message) { Add("ReportWarning " + message); }

            public void ReportError(Exception exception)
            {
                Error = exception;
                Add("ReportError");
            }

            /// <summary>
            /// Completion only signals Run's wait. It is not added to Reports, so the order
            /// assertions never include it.
            /// </summary>
            public void ReportCompletion() { Completed.Set(); }

            public void SetProgressionText(string text) { Add("SetProgressionText"); }

            public void SetMaximum(int value) { Add("SetMaximum"); }

            public void SetPosition(int value) { Add("SetPosition"); }

            public void SetIncrement(int value) { Add("SetIncrement"); }

            public void StepForward() { Add("StepForward"); }

            private void Add(string report)
            {
                lock (Reports)
                    Reports.Add(report);
            }
        }
    }
}
