using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Security;
using Ixriren.Framework.ServiceModel;

namespace Ixriren.Framework.Deployment.Client.KitsDownloaderService
{
    /// <summary>
    /// Client of the kits server's KitsDownloaderService.svc through plain HTTP GET requests
    /// (the answers are application/octet-stream, which a SOAP channel refuses): each operation is
    /// "{serviceUrl}/{operation}?{parameter}={value}…", a null parameter being left out.
    /// </summary>
    /// <remarks>
    /// A refusal of the server or of the proxy (401, 407) is thrown as a
    /// <see cref="MessageSecurityException"/> whose inner exception is the <see cref="WebException"/>
    /// with its response, as a WCF channel reports it, so the authentication helper can read the
    /// challenge and retry; any other HTTP error (404 included) is the <see cref="WebException"/> itself.
    /// </remarks>
    public class KitsDownloaderServiceClientWrapper : IKitsDownloaderService
    {
        private readonly string _serviceUrl;
        private readonly ICredentialsContext _credentialsContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="KitsDownloaderServiceClientWrapper"/> class.
        /// </summary>
        /// <param name="serviceUrl">The address of KitsDownloaderService.svc</param>
        /// <param name="credentialsContext">The credentials to use, or null for none</param>
        public KitsDownloaderServiceClientWrapper(string serviceUrl, ICredentialsContext credentialsContext)
        {
            Check.CheckIsNotNull(serviceUrl, () => Check.ThrowNull("serviceUrl"));

            _serviceUrl = serviceUrl;
            _credentialsContext = credentialsContext;
        }

        #region IKitsDownloaderService Members

        public Stream DownloadKitConfiguration(string productId)
        {
            return Get("DownloadKitConfiguration", "productId", productId);
        }

        public Stream DownloadMsiInstaller(string productId, string msiId)
        {
            return Get("DownloadMsiInstaller", "productId", productId, "msiId", msiId);
        }

        public Stream DownloadBravaRix(string productId)
        {
            return Get("DownloadBravaRix", "productId", productId);
        }

        public Stream DownloadIxrirenMsiInstaller()
        {
            return Get("DownloadIxrirenMsiInstaller");
        }

        /// <summary>
        /// The server sends the options as the decimal value of their byte.
        /// </summary>
        public DownloaderOptions BravaRixOptions()
        {
            using (var reader = new StreamReader(Get("BravaRixOptions")))
            {
                return (DownloaderOptions)byte.Parse(reader.ReadToEnd().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
        }

        #endregion

        /// <summary>
        /// Sends the request; parameters come as name, value pairs.
        /// </summary>
        private Stream Get(string operation, params string[] parameters)
        {
            var query = string.Join("&", Enumerable.Range(0, parameters.Length / 2)
                .Where(i => parameters[2 * i + 1] != null)
                .Select(i => parameters[2 * i] + "=" + Uri.EscapeDataString(parameters[2 * i + 1])));

            var request = (HttpWebRequest)WebRequest.Create(_serviceUrl.TrimEnd('/') + "/" + operation + (query.Length > 0 ? "?" + query : string.Empty));
            request.Method = "GET";
            SetCredentials(request);

            try
            {
                return request.GetResponse().GetResponseStream();
            }
            catch (WebException exception)
            {
                var response = exception.Response as HttpWebResponse;
                if (response != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired))
                {
                    throw new MessageSecurityException(exception.Message, exception);
                }

                throw;
            }
        }

        /// <summary>
        /// Same rules as the WCF channels of the channel provider: Basic sends the user as
        /// Domain\User, Windows and Ntlm send the credential or else the current identity, and a
        /// context without authentication type sends nothing until the server tells its scheme.
        /// </summary>
        private void SetCredentials(HttpWebRequest request)
        {
            if (_credentialsContext == null)
                return;

            var credential = _credentialsContext.ClientCredential;
            if (_credentialsContext.AuthenticationType == AuthenticationType.Basic)
            {
                if (credential != null)
                    request.Credentials = new NetworkCredential(credential.Domain + @"\" + credential.UserName, credential.Password);
            }
            else if (_credentialsContext.AuthenticationType == AuthenticationType.Ntlm || _credentialsContext.AuthenticationType == AuthenticationType.Windows)
            {
                if (credential != null && (!string.IsNullOrEmpty(credential.UserName) || !string.IsNullOrEmpty(credential.Domain)))
                    request.Credentials = credential;
                else
                    request.UseDefaultCredentials = true;
            }
        }
    }
}
