/*
 * Tests Program.Main through its static hooks: the entry assembly, the message box, the command
 * line and the window factory. It also tests the option rules that Main relies on: reading options
 * from a renamed exe, the options' check, and the decoding of application parameters. The
 * constructor installs the assembly and message box hooks, with boxes recorded in _boxes. Each
 * test sets the hooks it needs, and Dispose clears all of them, so no later test in the collection
 * starts with a hook left set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ixriren.Framework;
using Ixriren.Framework.Console;
using Ixriren.Framework.Security.Cryptography;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// The program's start through its own test hooks (command line, or settings decoded from
    /// a renamed exe, usage box on bad input), and the option rules it rests on.
    /// </summary>
    [Collection(BravaRixCollection.NAME)]
    public sealed class ProgramTests : IDisposable
    {
        private const string HUB_NAME = "Ixriren.MsiDownloader";

        private readonly List<string> _boxes = new List<string>();

        public ProgramTests()
        {
            Program.GetEntryAssemblyHandler = () => typeof(Program).Assembly;
            // Message boxes are recorded instead of shown, and every box is answered OK.
            Program.MessageBoxShowHandler = (text, caption, buttons, icon, defaultButton, options) =>
            {
                _boxes.Add(text);
                return DialogResult.OK;
            };
        }

        public void Dispose()
        {
            Program.GetEntryAssemblyHandler = null;
            Program.MessageBoxShowHandler = null;
            Program.GetCommandLineArgsHandler = null;
            Program.NewMsiDownloaderFormHandler = null;
            MsiDownloaderOptions.PathGetFileNameHandler = null;
        }

        /// <summary>
        /// The window is built with the presenter of the options and started when shown; the steps
        /// are the presenter's own test hooks, so no server is called.
        /// </summary>
        [Theory]
        [InlineData("BravaRix.exe", "/PRODUCTID:P1 /HOST:127.0.0.1 /PORT:{0} /APPPATH:kits /STANDALONEINSTALLER:True")]
        [InlineData("~P1~127.0.0.1~{0}~kits~~1~.exe", "")]
        public void MainShowsTheWindowAndStartsForTheCommandLineOrTheRenamedExe(string exeName, string arguments)
        {
            // No server is called here, but the port still flows into the download location that
            // the test checks.
            var port = FreePort();
            // The renamed-exe row puts the port into the name through the {0} placeholder.
            exeName = string.Format(exeName, port);
            // The first element is the exe path, as in a real command line. The renamed-exe row
            // has no further arguments, so its options must come from the name.
            Program.GetCommandLineArgsHandler = () => new[] { exeName }.Concat(string.Format(arguments, port).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            // The options take the exe name from this hook, so the renamed row is parsed from
            // exeName whatever the real path is.
            MsiDownloaderOptions.PathGetFileNameHandler = path => exeName;

            MsiDownloaderOptions shownOptions = null;
            string title = null;
            var steps = new List<string>();
            Program.NewMsiDownloaderFormHandler = options =>
            {
                shownOptions = options;
                var form = new MsiDownloaderForm(options);
                form.Load += (sender, e) => title = form.Text;
                // Reflection reads the form's private presenter so that its three steps and its
                // completion can be replaced before the form is shown.
                var presenter = (MsiDownloaderPresenter)typeof(MsiDownloaderForm).GetField("_kitInstallerPresenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                presenter.DoDownloadHandler = () =>
                {
                    var contexts = HubFactory.GetHub(HUB_NAME).GetService<IContextService>();
                    // The replaced download step records the server location and the
                    // authentication type the program set. With no LOGIN given, the expected type
                    // is Windows.
                    steps.Add("download " + contexts.GetContext<IServerContext>().Location + " " + contexts.GetContext<ICredentialsContext>().AuthenticationType);
                };
                presenter.DoInstallHandler = () => steps.Add("install");
                presenter.DoExecuteHandler = () => steps.Add("execute");
                // Closing the form on completion ends the message loop, and that lets Main return.
                presenter.DoReportCompletionHandler = task => form.BeginInvoke((Action)form.Close);
                return form;
            };

            var synchronizationContext = SynchronizationContext.Current;
            // As in the program, where WinForms installs its own context on the UI thread.
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                Assert.Equal(CbpConsoleErrorCode.Ok, Program.Main());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(synchronizationContext);
                HubFactory.RemoveHub(HUB_NAME);
            }

            Assert.Empty(_boxes);
            Assert.Equal("P1", shownOptions.ProductId);
            Assert.True(shownOptions.StandaloneInstaller);
            Assert.False(shownOptions.NoExecution);
            // The window title is the exe-name message with an empty argument.
            Assert.Equal(MsiDownloaderMessageConstants.GetExeName(string.Empty), title);
            // The steps ran in order, and the location was built from host, port and application
            // path, ending with a slash.
            Assert.Equal(new[] { "download http://127.0.0.1:" + port + "/kits/ Windows", "install", "execute" }, steps);
        }

        /// <summary>
        /// Parse errors give the usage box; a value refused by the options' own check ends the
        /// program with the exception code and no box.
        /// </summary>
        [Theory]
        [InlineData("/HOST:127.0.0.1 /PORT:8080", true)]
        [InlineData("/PRODUCTID:P1 /HOST:127.0.0.1 /PORT:none", true)]
        [InlineData("/PRODUCTID:P1 /HOST:127.0.0.1 /PORT:8080 /UNKNOWN:1", true)]
        [InlineData("/PRODUCTID:P1 /HOST:bad_host! /PORT:8080", false)]
        public void MainRefusesBadArgumentsBeforeAnyWindow(string arguments, bool usage)
        {
            // Parse errors end with the usage code. A value that the options' check refuses ends
            // with the exception code instead.
            var expectedCode = usage ? CbpConsoleErrorCode.Usage : CbpConsoleErrorCode.Exception;
            Program.GetCommandLineArgsHandler = () => new[] { "BravaRix.exe" }.Concat(arguments.Split(' ')).ToArray();
            // Any attempt to build the window fails the test, which proves the program stopped
            // before a window.
            Program.NewMsiDownloaderFormHandler = options => { throw new InvalidOperationException("No window expected"); };

            Assert.Equal(expectedCode, Program.Main());

            // Only the usage case shows a box, and its text is the invalid-arguments message.
            Assert.Equal(usage ? new[] { MsiDownloaderMessageConstants.InvalidArguments } : new string[0], _boxes);
        }

        /// <summary>
        /// Each row pairs an exe name with the arguments it must give. "#" works as a separator
        /// like "~", and "apps#kits" joins as "apps/kits". A leading prefix before the first
        /// separator, a port that is not a number, or a flag field such as "9x" gives no arguments
        /// at all.
        /// </summary>
        [Theory]
        [InlineData("~P1~srv~8080~kits~~1~.exe", "/PRODUCTID:P1 /HOST:srv /PORT:8080 /STANDALONEINSTALLER:True /APPPATH:kits")]
        [InlineData("#P2#host#443#apps#kits##3#x.exe", "/PRODUCTID:P2 /HOST:host /PORT:443 /STANDALONEINSTALLER:True /NOEXEC:True /APPPATH:apps/kits")]
        [InlineData("~P3~srv~80~.exe", "/PRODUCTID:P3 /HOST:srv /PORT:80")]
        [InlineData("BravaRix~P1~srv~8080~~1~.exe", "")]
        [InlineData("~P1~srv~port~~1~.exe", "")]
        [InlineData("~P1~srv~80~~9x~.exe", "")]
        public void ExeNameGivesTheOptionsItEncodes(string exeName, string expected)
        {
            MsiDownloaderOptions.PathGetFileNameHandler = path => exeName;

            // The parsed arguments are joined with spaces, so an empty result compares equal to
            // "".
            Assert.Equal(expected, string.Join(" ", MsiDownloaderOptions.ParseArgsFromExeName()));
        }

        /// <summary>
        /// Rows with no error id give the services URI. Port 443 gives https and port 80 gives
        /// http, both without a port, while 8080 keeps its port. The application path gets one
        /// trailing slash. Each other row gives its error id: a bad host, an absolute application
        /// path, a login or domain without its partner, or application parameters that are not
        /// base64.
        /// </summary>
        [Theory]
        [InlineData("srv", 8080u, "apps/kits", null, null, null, null, null, "http://srv:8080/apps/kits/")]
        [InlineData("srv", 443u, null, null, null, null, null, null, "https://srv/")]
        [InlineData("srv", 80u, "kits/", "user", "DOM", "secret", null, null, "http://srv/kits/")]
        [InlineData("bad_host!", 80u, null, null, null, null, null, "KIT00001", null)]
        [InlineData("srv", 80u, "http://other/kits", null, null, null, null, "KIT00002", null)]
        [InlineData("srv", 80u, null, "user", null, "secret", null, "KIT00004", null)]
        [InlineData("srv", 80u, null, null, "DOM", null, null, "KIT00004", null)]
        [InlineData("srv", 80u, null, null, null, null, "not base64!", "KIT00005", null)]
        public void CheckAppliesTheOptionRules(string host, uint port, string appPath, string login, string domain, string password, string appParams, string errorId, string servicesUri)
        {
            var options = new MsiDownloaderOptions
            {
                ProductId = "P1",
                Host = host,
                Port = port,
                ApplicationPath = appPath,
                Login = login,
                Domain = domain,
                CryptedPassword = password == null ? null : Convert.ToBase64String(VolatileKeyCrypto.Crypt(Encoding.Unicode.GetBytes(password))),
                ApplicationParameters = appParams
            };

            var exception = Record.Exception(() => MsiDownloaderOptions.Check(options));

            // With no exception the "?." yields null, which matches the rows whose error id is
            // null.
            Assert.Equal(errorId, (exception as CbpException)?.CbpErrorId);
            if (errorId == null)
            {
                Assert.Equal(new Uri(servicesUri), options.KitsServicesUri);
                // Password is a SecureString, so it is copied out as a Unicode string to compare
                // with the plain text in the row.
                Assert.Equal(password, options.Password == null ? null : Marshal.PtrToStringUni(Marshal.SecureStringToGlobalAllocUnicode(options.Password)));
            }
        }

        [Fact]
        public void ApplicationParametersAreNulSeparatedUtf8InBase64()
        {
            // The value has a leading NUL, a doubled NUL and a trailing NUL, and none of them may
            // produce an empty parameter.
            var options = new MsiDownloaderOptions
            {
                ApplicationParameters = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0/USER:Zoé\0\0/MODE:x y\0"))
            };

            Assert.Equal(new[] { "/USER:Zoé", "/MODE:x y" }, options.DecodedApplicationParameters);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, and the listener is stopped so the
            // port can be used right away.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
