using System;
using System.Net;

namespace Ixriren.Framework.Net
{
    /// <summary>
    /// Downloads texts over http, with the request and response headers at hand.
    /// </summary>
    public interface IWebClient : IDisposable
    {
        WebHeaderCollection Headers { get; }

        string DownloadString(Uri address);
    }

    /// <summary>
    /// Creates the web clients.
    /// </summary>
    public interface IWebClientFactory
    {
        IWebClient CreateInstance();
    }
}
