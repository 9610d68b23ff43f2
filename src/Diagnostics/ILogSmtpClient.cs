using System;
using System.Net.Mail;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Sends the mails of the mail trace listener.
    /// </summary>
    internal interface ILogSmtpClient : IDisposable
    {
        void Send(MailMessage message);
    }
}
