/*
 * Adapts WebClient to IWebClient. SystemWebClientFactory returns a new client on every call, and
 * the caller owns it and must dispose it.
 */
using System;
using System.Net;

namespace Ixriren.Framework.Net
{
    internal class SystemWebClient : IWebClient
    {
        bool disposed;
        private readonly WebClient _client;

        internal SystemWebClient()
        {
            _client = new WebClient();
        }

        public string DownloadString(Uri address)
        {
            return _client.DownloadString(address);
        }

        public WebHeaderCollection Headers
        {
            get { return _client.Headers; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls release the WebClient only once.
            if (!disposed)
            {
                if (disposing)
                {
                    _client.Dispose();
                }
            }

            disposed = true;
        }
    }

    public class SystemWebClientFactory : IWebClientFactory
    {
        public IWebClient CreateInstance()
        {
            return new SystemWebClient();
        }
    }
}
