using System;
using System.Net.Mail;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Wraps an SmtpClient that is created lazily on the first send, so a bad server or port only
    /// surfaces when a message goes out.
    /// </summary>
    internal class LogSmtpClient : ILogSmtpClient
    {
        private SmtpClient _smtpClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogSmtpClient"/> class.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="port">The port.</param>
        public LogSmtpClient(string server, int port)
        {
            SmtpServer = server;
            SmtpPort = port;
        }

        /// <summary>
        /// Gets or sets the SMTP port.
        /// </summary>
        /// <value>The SMTP port.</value>
        public int SmtpPort { get; set; }

        /// <summary>
        /// Gets or sets the SMTP server.
        /// </summary>
        /// <value>The SMTP server.</value>
        public string SmtpServer { get; set; }

        /// <summary>
        /// Sends the SMTP message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Send(MailMessage message)
        {
            // When the client cannot be created, the message is dropped without any exception
            // reaching the caller.
            if (ValidSmtp())
            {
                _smtpClient.Send(message);
            }
        }


        /// <summary>
        /// Validates the SMTP client.
        /// </summary>
        /// <returns>true if <see cref="SmtpClient"/> can be create; otherwise false.</returns>
        private bool ValidSmtp()
        {
            if (_smtpClient != null)
            {
                return true;
            }

            // The SmtpClient constructor throws ArgumentOutOfRangeException for a port outside its
            // accepted range; the failure is not cached, so every later send tries again.
            try
            {
                _smtpClient = new SmtpClient(SmtpServer, SmtpPort);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                //On traite cette erreur dans d'autres méthodes
                return false;
            }
        }

        public void Dispose()
        {
            // Clearing the field after disposal makes a second Dispose call do nothing.
            if (_smtpClient!=null)
            {
                _smtpClient.Dispose();
                _smtpClient = null;
            }
        }
    }
}
