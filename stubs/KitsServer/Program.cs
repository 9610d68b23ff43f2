// Stand-in for the kits web server (not in the tree): listens on one address, port and
// application path, asks for Basic authentication when given a user, speaks https with a
// self-signed certificate when asked, and hands each request to KitsServices.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Ixriren.Framework.Console;
using Ixriren.Framework.Deployment;
using Mono.Security.Authenticode;
using Mono.Security.X509;

namespace Ixriren.KitsServer {
    /// <summary>
    /// The server's settings, given on its command line as /NAME:value.
    /// </summary>
    public class KitsServerOptions {
        [CommandLineOption("FOLDER", Required = true, Help = "The kits folder (kit XML, .configuration and package files).")]
        public string Folder { get; set; }

        [CommandLineOption("HOST", Help = "The address listened on; the default is the loopback address.")]
        public string Host { get; set; } = "127.0.0.1";

        [CommandLineOption("PORT", Required = true, Help = "The port listened on.")]
        public uint Port { get; set; }

        [CommandLineOption("APPPATH", Help = "The application path the services lie under, e.g. kits.")]
        public string AppPath { get; set; } = String.Empty;

        [CommandLineOption("INSTALLER", Help = "The standalone installer exe served by DownloadIxrirenMsiInstaller.")]
        public string Installer { get; set; }

        [CommandLineOption("BRAVARIX", Help = "The downloader exe served by DownloadBravaRix.")]
        public string BravaRix { get; set; }

        [CommandLineOption("OPTIONS", Help = "The downloader options served by BravaRixOptions (a number or names); none gives 404.")]
        public DownloaderOptions? Options { get; set; }

        [CommandLineOption("USER", Help = "With PASSWORD: the user every request must send with Basic authentication.")]
        public string User { get; set; }

        [CommandLineOption("PASSWORD", Help = "The password of USER.")]
        public string Password { get; set; }

        [CommandLineOption("HTTPS", Help = "Listens with https, with a self-signed certificate made for HOST.")]
        public bool Https { get; set; }
    }

    static class Program {
        const string REALM = "Kits";

        static int Main(string[] args) {
            return CbpConsole.RunSafe(new KitsServerOptions(), args, Run);
        }

        static int Run(KitsServerOptions options) {
            var services = new KitsServices(options);
            var appPath = options.AppPath.Trim('/');
            var prefix = String.Format(CultureInfo.InvariantCulture, "{0}://{1}:{2}/{3}", options.Https ? "https" : "http", options.Host, options.Port, appPath.Length == 0 ? String.Empty : appPath + "/");
            if(options.Https)
                EnsureCertificate(options.Host, options.Port);
            using(var listener = new HttpListener()) {
                listener.Prefixes.Add(prefix);
                listener.Start();
                CbpConsole.WriteLine("Listening on {0}, kits folder {1}", prefix, Path.GetFullPath(options.Folder));
                while(true) {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(options, services, context));
                }
            }
        }

        static void Serve(KitsServerOptions options, KitsServices services, HttpListenerContext context) {
            try {
                if(options.User != null && !IsAuthorized(options, context.Request.Headers["Authorization"])) {
                    context.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"" + REALM + "\"");
                } else {
                    services.Serve(context);
                }
                System.Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url, context.Response.StatusCode);
                context.Response.Close();
            } catch(Exception e) {
                System.Console.WriteLine("{0} {1} failed: {2}", context.Request.HttpMethod, context.Request.Url, e.Message);
                context.Response.Abort();
            }
        }

        /// <summary>
        /// The user name may come as DOMAIN\user; the domain is not compared.
        /// </summary>
        static bool IsAuthorized(KitsServerOptions options, string authorization) {
            if(authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            string credential;
            try {
                credential = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            } catch(FormatException) {
                return false;
            }
            int colon = credential.IndexOf(':');
            if(colon < 0)
                return false;
            var user = credential.Substring(0, colon);
            user = user.Substring(user.LastIndexOf('\\') + 1);
            return String.Equals(user, options.User, StringComparison.OrdinalIgnoreCase) && credential.Substring(colon + 1) == (options.Password ?? String.Empty);
        }

        /// <summary>
        /// Mono's HttpListener reads the certificate of an https port from
        /// ~/.config/.mono/httplistener/&lt;port&gt;.cer and its private key from &lt;port&gt;.pvk;
        /// they are made once, self-signed for the host, and kept.
        /// </summary>
        static void EnsureCertificate(string host, uint port) {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            var certificateFile = Path.Combine(folder, port.ToString(CultureInfo.InvariantCulture) + ".cer");
            var keyFile = Path.ChangeExtension(certificateFile, "pvk");
            if(File.Exists(certificateFile) && File.Exists(keyFile))
                return;
            Directory.CreateDirectory(folder);
            using(var key = NewKey()) {
                var builder = new X509CertificateBuilder(3) {
                    SerialNumber = Guid.NewGuid().ToByteArray(),
                    IssuerName = "CN=" + host,
                    SubjectName = "CN=" + host,
                    NotBefore = DateTime.UtcNow.AddDays(-1),
                    NotAfter = DateTime.UtcNow.AddYears(10),
                    SubjectPublicKey = key,
                    Hash = "SHA256"
                };
                File.WriteAllBytes(certificateFile, builder.Sign(key));
                new PrivateKey { RSA = key }.Save(keyFile);
            }
            CbpConsole.WriteLine("Made the self-signed certificate {0}", certificateFile);
        }

        /// <summary>
        /// A key whose D, DP and InverseQ do not start with a zero byte: with a key where one of
        /// them does (about one in 80), every handshake of Mono's TLS fails.
        /// </summary>
        static RSACryptoServiceProvider NewKey() {
            while(true) {
                var key = new RSACryptoServiceProvider(2048);
                var parts = key.ExportParameters(true);
                if(parts.D[0] != 0 && parts.DP[0] != 0 && parts.InverseQ[0] != 0)
                    return key;
                key.Dispose();
            }
        }
    }
}
