using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ixriren.Framework;
using Ixriren.Framework.Console;
using Ixriren.Framework.Deployment;
using Ixriren.Framework.Deployment.Client;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using Xunit;

namespace Ixriren.MsiDownloader.Tests
{
    /// <summary>
    /// The credential and certificate prompts the program shows while its download step talks to a server, the
    /// program started by Program.Main through its test hooks; a timer of the window's thread
    /// answers them as a user would.
    /// </summary>
    [Collection(BravaRixCollection.NAME)]
    public sealed class PromptTests : IDisposable
    {
        private const string HUB_NAME = "Ixriren.MsiDownloader";

        /// <summary>
        /// This is the Authorization value the listener accepts: "Basic " followed by the base64 of
        /// "user:password", as HTTP Basic defines it.
        /// </summary>
        private static readonly string ANN = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("ann:secret"));

        public PromptTests()
        {
            Program.GetEntryAssemblyHandler = () => typeof(Program).Assembly;
        }

        public void Dispose()
        {
            Program.GetEntryAssemblyHandler = null;
            Program.GetCommandLineArgsHandler = null;
            Program.NewMsiDownloaderFormHandler = null;
            ServicePointManager.ServerCertificateValidationCallback = null;
        }

        /// <summary>
        /// A refusal of the server (401) or of a proxy (407) met on the download thread shows the
        /// credentials form, made on the window's thread, for the kits server (for the proxy, in
        /// the ProxyFor text); OK stores the credential entered and the retried call succeeds,
        /// Cancel gives the security error.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.Unauthorized, "WWW-Authenticate", true, null)]
        [InlineData(HttpStatusCode.Unauthorized, "WWW-Authenticate", false, "SEC00001")]
        [InlineData(HttpStatusCode.ProxyAuthenticationRequired, "Proxy-Authenticate", false, "SEC00003")]
        public void RefusalShowsTheCredentialsFormAndOkRetriesTheCallWithItsCredential(HttpStatusCode refusal, string challengeHeader, bool ok, string errorId)
        {
            var authorizations = new List<string>();
            using (var server = new Server(context =>
            {
                // Every request's header is kept, so the last one shows what the retried call
                // sent.
                authorizations.Add(context.Request.Headers["Authorization"]);
                // Only the exact accepted header gets a one-byte body. Every other request gets
                // the refusal status with a Basic challenge for realm Kits.
                if (context.Request.Headers["Authorization"] == ANN)
                {
                    context.Response.OutputStream.Write(new[] { (byte)'1' }, 0, 1);
                    return;
                }
                context.Response.StatusCode = (int)refusal;
                context.Response.AddHeader(challengeHeader, "Basic realm=\"Kits\"");
            }))
            {
                var prompts = new List<string>();
                DownloaderOptions? read = null;
                string storedUser = null;
                var error = RunProgram(server.Port, () =>
                {
                    var hub = HubFactory.GetHub(HUB_NAME);
                    // Reading this property makes the server call that the listener refuses, and
                    // the prompt is shown on that refusal.
                    read = hub.GetService<IKitsProviderService>().BravaRixOptions;
                    // The user name is read on the download thread, whose credentials context the
                    // accepted prompt updated.
                    storedUser = hub.GetService<IContextService>().GetContext<ICredentialsContext>().ClientCredential.UserName;
                }, () =>
                {
                    // Most ticks find no visible credentials form and return. A form is answered
                    // only once it is shown.
                    var prompt = Application.OpenForms.OfType<CredentialsForm>().SingleOrDefault(f => f.Visible);
                    if (prompt == null)
                        return;
                    // The label texts are joined with "|". A form whose InvokeRequired is true was
                    // made on another thread, and it is marked so the assertion below fails.
                    prompts.Add(string.Join("|", prompt.Controls.OfType<Label>().Select(l => l.Text)) + (prompt.InvokeRequired ? " (other thread)" : string.Empty));
                    if (ok)
                        prompt.Credential = new NetworkCredential("ann", "secret");
                    ((Button)(ok ? prompt.AcceptButton : prompt.CancelButton)).PerformClick();
                });

                var location = "http://127.0.0.1:" + server.Port + "/kits/";
                // There is exactly one prompt. For a 401 it names the location, and for a 407 it
                // names the location wrapped in the ProxyFor text.
                Assert.Contains(refusal == HttpStatusCode.Unauthorized ? location : MsiDownloaderMessageConstants.GetProxyFor(location), prompts.Single().Split('|'));
                Assert.DoesNotContain("(other thread)", prompts.Single());
                // Cancelling a server refusal gives SEC00001, a cancelled proxy refusal gives
                // SEC00003, and OK gives no error.
                Assert.Equal(errorId, (error as CbpException)?.CbpErrorId);
                if (ok)
                {
                    // The retried call's one-byte body was read as the options value, and the
                    // stored credential is the one entered in the form.
                    Assert.Equal(DownloaderOptions.InstallWithStandalone, read);
                    Assert.Equal("ann", storedUser);
                    Assert.Equal(ANN, authorizations.Last());
                }
            }
        }

        /// <summary>
        /// An https server whose certificate fails validation (the kits server's self-signed one)
        /// makes Program's callback ask, once per host: Yes lets the requests to 127.0.0.1 go on,
        /// No refuses those to localhost; the prompt names the certificate and its error.
        /// </summary>
        [Fact]
        public void InvalidCertificateIsAskedOncePerHostAndYesLetsTheRequestsGoOn()
        {
            var port = FreePort();
            // The HTTPS listener keeps its certificate for this port under this path, and the
            // finally block deletes it along with its .pvk file.
            var certificateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener", port + ".cer");
            var start = new ProcessStartInfo(Path.Combine(KitsEnvironment.BinFolder, "KitsServer.exe"),
                string.Format("/FOLDER:\"{0}\" /PORT:{1} /APPPATH:kits /OPTIONS:1 /HTTPS", Path.Combine(KitsEnvironment.BinFolder, "kits"), port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var listening = new ManualResetEventSlim())
            using (var server = new Process { StartInfo = start })
            {
                server.OutputDataReceived += (sender, e) =>
                {
                    // Data is null when the output stream ends.
                    if (e.Data != null && e.Data.StartsWith("Listening on", StringComparison.Ordinal))
                        listening.Set();
                };
                server.Start();
                server.BeginOutputReadLine();
                try
                {
                    Assert.True(listening.Wait(TimeSpan.FromSeconds(60)), "The kits server did not start");

                    // A box that was answered but is still visible on the next tick is skipped, so
                    // no box is answered twice.
                    var answered = new HashSet<Form>();
                    var texts = new List<string>();
                    var outcomes = new List<string>();
                    var calls = 0;
                    var error = RunProgram(port, () =>
                    {
                        // Program.Main has installed its callback before the download step runs.
                        // The wrapper counts each validation and passes it to that callback.
                        var programCallback = ServicePointManager.ServerCertificateValidationCallback;
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                        {
                            Interlocked.Increment(ref calls);
                            return programCallback(sender, certificate, chain, errors);
                        };
                        // Each host is asked twice. The second request must not prompt again,
                        // which is why only two texts are expected.
                        foreach (var host in new[] { "127.0.0.1", "127.0.0.1", "localhost", "localhost" })
                        {
                            var request = (HttpWebRequest)WebRequest.Create("https://" + host + ":" + port + "/kits/KitsDownloaderService.svc/BravaRixOptions");
                            // Without keep-alive each request opens its own connection, so
                            // validation runs four times.
                            request.KeepAlive = false;
                            try
                            {
                                request.GetResponse().Close();
                                outcomes.Add(host + " OK");
                            }
                            catch (WebException exception)
                            {
                                // A refused certificate shows up as the request's status,
                                // TrustFailure.
                                outcomes.Add(host + " " + exception.Status);
                            }
                        }
                    }, () =>
                    {
                        // Mono's message box is a form of its own, drawing its text.
                        var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !answered.Contains(f));
                        // Most ticks find no unanswered box and return.
                        if (box == null)
                            return;
                        answered.Add(box);
                        // Reflection reads the message box's private text field.
                        var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        texts.Add(text);
                        var answer = text.Contains("localhost") ? DialogResult.No : DialogResult.Yes;
                        // The click is posted to the box's thread rather than run inside this
                        // tick.
                        box.BeginInvoke((Action)(answer == DialogResult.Yes ? box.AcceptButton : box.CancelButton).PerformClick);
                    });

                    Assert.Null(error);
                    Assert.Equal(new[] { "127.0.0.1 OK", "127.0.0.1 OK", "localhost TrustFailure", "localhost TrustFailure" }, outcomes);
                    // The callback ran once per request, but the user was asked only once per
                    // host.
                    Assert.Equal(4, calls);
                    Assert.Equal(2, texts.Count);
                    var nl = Environment.NewLine;
                    // The first box gives the invalid-certificate line, a blank line and the
                    // certificate's name. It has no error line with an empty error, and it ends
                    // with the question whether to continue.
                    Assert.StartsWith(MsiDownloaderMessageConstants.GetCertificateInvalid(new Uri("https://127.0.0.1:" + port + "/")) + nl + nl + MsiDownloaderMessageConstants.GetCertificateName("CN=127.0.0.1") + nl, texts[0]);
                    Assert.DoesNotContain(MsiDownloaderMessageConstants.GetCertificateError(string.Empty) + nl, texts[0]);
                    Assert.EndsWith(MsiDownloaderMessageConstants.CertificateContinue, texts[0]);
                    Assert.StartsWith(MsiDownloaderMessageConstants.GetCertificateInvalid(new Uri("https://localhost:" + port + "/")), texts[1]);
                }
                finally
                {
                    // The server is stopped before its certificate files are deleted.
                    server.Kill();
                    server.WaitForExit();
                    File.Delete(certificateFile);
                    File.Delete(Path.ChangeExtension(certificateFile, "pvk"));
                }
            }
        }

        /// <summary>
        /// Runs the program for a server on this port with its download step replaced by
        /// download; answer runs every 50 ms on the window's thread. Returns the step's error.
        /// </summary>
        private static Exception RunProgram(int port, Action download, Action answer)
        {
            // The error is set by the replaced completion handler, which runs before the form
            // closes and Main returns.
            Exception error = null;
            Program.GetCommandLineArgsHandler = () => new[] { "BravaRix.exe", "/PRODUCTID:P1", "/HOST:127.0.0.1", "/PORT:" + port, "/APPPATH:kits", "/STANDALONEINSTALLER:True" };
            Program.NewMsiDownloaderFormHandler = options =>
            {
                var form = new MsiDownloaderForm(options);
                // A WinForms timer ticks on the window's thread, so answer can touch open forms
                // directly. The timer is disposed when the form closes.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) => answer();
                form.FormClosed += (sender, e) => timer.Dispose();
                timer.Start();
                // Reflection reads the form's private presenter so that its steps and completion
                // can be replaced before the form is shown.
                var presenter = (MsiDownloaderPresenter)typeof(MsiDownloaderForm).GetField("_kitInstallerPresenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                presenter.DoDownloadHandler = download;
                presenter.DoInstallHandler = () => { };
                presenter.DoExecuteHandler = () => { };
                presenter.DoReportCompletionHandler = task =>
                {
                    // A faulted task carries an AggregateException, and its inner exception is the
                    // download step's error. The result is null when the step succeeded.
                    error = task.Exception?.InnerException;
                    // The run's working folder is deleted so no files are left behind.
                    Directory.Delete(presenter.Context.WorkingPath, true);
                    // Closing the form ends the message loop, and that lets Main return.
                    form.BeginInvoke((Action)form.Close);
                };
                return form;
            };

            var synchronizationContext = SynchronizationContext.Current;
            // As in the program, where WinForms installs its own context on the UI thread.
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                // Main must succeed even when the download step failed, because the step's error
                // is reported through the completion handler.
                Assert.Equal(CbpConsoleErrorCode.Ok, Program.Main());
            }
            finally
            {
                // The previous context is restored, and the hub is removed so the next test builds
                // a new one under the same name.
                SynchronizationContext.SetSynchronizationContext(synchronizationContext);
                HubFactory.RemoveHub(HUB_NAME);
            }
            return error;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// An http server on a free loopback port answering each request with answer.
        /// </summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public Server(Action<HttpListenerContext> answer)
            {
                Port = FreePort();
                _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                _listener.Start();
                // The loop runs on a background thread so it never keeps the process alive.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // Requests are answered one at a time, and each response is closed
                            // even when no body was written. When Dispose closes the listener,
                            // GetContext throws, and the filtered catch ends the loop quietly.
                            var context = _listener.GetContext();
                            answer(context);
                            context.Response.Close();
                        }
                    }
                    catch (Exception exception) when (exception is HttpListenerException || exception is ObjectDisposedException || exception is InvalidOperationException)
                    {
                    }
                }) { IsBackground = true }.Start();
            }

            public int Port { get; private set; }

            public void Dispose()
            {
                // Closing the listener stops the answering thread through the exception GetContext
                // then throws.
                _listener.Close();
            }
        }
    }
}
