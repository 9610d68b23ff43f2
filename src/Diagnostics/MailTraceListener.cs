using System;
using System.Diagnostics;
using System.Globalization;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Threading;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Specifies a <see cref="TraceListener"/> which send an email notification when written to.
    /// </summary>
    /// <example>
    /// <code>
    /// <system.diagnostics>
    ///   <switches>
    ///       <add name="SampleSwitch" value="Verbose" />
    ///   </switches>
    ///
    ///    <sharedListeners>
    ///       <add name="MailListener"
    ///            type="Ixriren.Framework.Diagnostics.MailTraceListener,Ixriren.Framework.Diagnostics"
    ///            traceOutputOptions="DateTime"
    ///            initializeData="SMTP=smtp.example,1 ,from-address,to-address,TestMailTraceListener">
    ///        </add>
    ///    </sharedListeners>
    ///    <sources>
    ///      <source name="Source1"
    ///              switchValue="Verbose" >
    ///        <listeners>
    ///          <clear />
    ///          <add name="MailListener" />
    ///        </listeners>
    ///      </source>
    ///    </sources>
    /// </system.diagnostics>
    /// </code>
    /// </example>
    public class MailTraceListener : ProblemOnlyTraceListener
    {
        /// <summary>
        /// Represents the value of no-information.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate",
                         Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string 
            UNKNOWN_VERSION = "?.?.?.?";
            
        /// <summary>
        /// Counts nested trace calls; while it is above zero, WriteLine only buffers text instead
        /// of sending a mail.
        /// </summary>
        private volatile 
            int _inTrace;
        private readonly 
            StringBuilder _startingMessage;
        private ILogSmtpClient 
            _smtpClient;
        private bool 
            _disposed;
        private Type 
            _formatedMailType;
        private static object 
            s_lock = new object();
        private static string
            s_hostName;
        private static string
            s_hostVersion;
        private static string
            s_productName;
        private static string
            s_productVersion;

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Formated")]
        protected Type FormatedMailType
        {
            get { return _formatedMailType; }
            set { _formatedMailType = value; }
        }

        private object
            _lck = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="MailTraceListener"/> class.
        /// </summary>       
        public MailTraceListener()
            : base()
        {
            // Defaults used when configuration gives no SMTP values: port 25 on the local machine.
            _inTrace = 0;
            _startingMessage = new StringBuilder();
            SmtpPort = 25;
            SmtpServer = "127.0.0.1";
            // Any type assigned here must derive from MailFormatter and have a public
            // parameterless constructor, because WriteLine creates it through Activator and casts
            // it.
            FormatedMailType = typeof(MailFormatter);
        }


        /// <summary>
        /// Internels the set log SMTP.
        /// </summary>
        /// <param name="client">The client.</param>
        internal void SetLogSmtp(ILogSmtpClient client)
        {
            _smtpClient = client;
        }


        /// <summary>
        /// Gets the hostname.
        /// </summary>
        /// <value>The hostname.</value>
        protected static string HostName
        {
            get
            {
                // Double-checked lazy initialization under the shared static lock; a null or empty
                // result is looked up again on the next read.
                if (string.IsNullOrEmpty(s_hostName))
                {
                    lock (s_lock)
                    {
                        if (string.IsNullOrEmpty(s_hostName))
                        {
                            s_hostName = Ixriren.Framework.Reflection.AssemblyHelper.EntryAssemblyFile.Name;
                        }
                    }
                }

                return s_hostName;
            }
        }

        /// <summary>
        /// Gets the host version.
        /// </summary>
        /// <value>The host version.</value>
        protected static string HostVersion
        {
            get
            {
                // Only null triggers the lookup, so the fallback value, once set, is never
                // recomputed.
                if (s_hostVersion == null)
                {
                    lock (s_lock)
                    {
                        try
                        {
                            s_hostVersion = Ixriren.Framework.Reflection.AssemblyHelper.EntryAssemblyVersion.ToString();
                        }
                        catch (Exception exception)
                        {
                            // These failures to read the entry assembly version fall back to the
                            // placeholder instead of breaking the trace; any other exception
                            // propagates.
                            if (exception is ArgumentException || exception is ArgumentOutOfRangeException || exception is ArgumentNullException || exception is OverflowException || exception is System.IO.FileNotFoundException || exception is NotSupportedException)
                            {
                                s_hostVersion = UNKNOWN_VERSION;
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }

                return s_hostVersion;
            }
        }

        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        /// <value>The name of the product.</value>
        protected static string ProductName
        {
            get
            {
                if (string.IsNullOrEmpty(s_productName))
                {
                    lock (s_lock)
                    {
                        if (string.IsNullOrEmpty(s_productName))
                        {
                            // Assumes the executing assembly carries an AssemblyProductAttribute;
                            // without one, indexing the empty array throws.
                            s_productName = (Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0] as AssemblyProductAttribute).Product;
                        }
                    }
                }

                return s_productName;
            }
        }

        /// <summary>
        /// Gets the product version.
        /// </summary>
        /// <value>The product version.</value>
        protected static string ProductVersion
        {
            get
            {
                if (string.IsNullOrEmpty(s_productVersion))
                {
                    lock (s_lock)
                    {
                        if (string.IsNullOrEmpty(s_productVersion))
                        {
                            s_productVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        }
                    }
                }

                return s_productVersion;
            }
        }

        /// <summary>
        /// Gets or sets the SMTP server port.
        /// </summary>
        /// <value>The server SMTP port.</value>
        public int SmtpPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SMTP server.
        /// </summary>
        /// <value>The SMTP server.</value>
        public string SmtpServer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets from address.
        /// </summary>
        /// <value>From address.</value>
        public string FromAddress
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets to address.
        /// </summary>
        /// <value>To address.</value>
        public string ToAddress
        {
            get;
            set;
        }

        /// <summary>
        /// if the SubjectlineStarter is "UnitTest" then the subject line becomes
        /// "UnitTest HostName HostVersion Error level." 
        /// invalid chars(" || ':' || '\n' || '\r') are automatically converted into '.' 
        /// to respect SMTP format requirements and because some MP SMTPs do not accept 
        /// these characters
        /// </summary>
        /// <value>The subject line starter.</value>
        public string SubjectLineStarter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to indicate that the environment information should be included in the mail.
        /// </summary>
        /// <value>A value indicating whether to indicate that the environment information should be included in the mail.</value>
        public bool IncludeEnvironmentInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Writes trace event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">A <see cref="T:System.Diagnostics.TraceEventCache"/> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the <see cref="T:System.Diagnostics.TraceEventType"/> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric event identifier.</param>
        protected override void ProblemOnlyTraceEvent(TraceEventCache eventCache,
                                                      string source,
                                                      TraceEventType eventType,
                                                      int id)
        {
            ProblemOnlyTraceEvent(eventCache, source, eventType, id, string.Empty);
        }

        /// <summary>
        /// Writes trace data, a message, and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">A <see cref="T:System.Diagnostics.TraceEventCache"/> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the <see cref="T:System.Diagnostics.TraceEventType"/> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric event identifier.</param>
        /// <param name="message">A formatted message to write.</param>
        protected override void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Raising the counter makes WriteLine calls made by the base class buffer their text;
            // the mail is then sent once, from Flush, after the counter drops back.
            _inTrace++;
            try
            {
                base.ProblemOnlyTraceEvent(eventCache, source, eventType, id, message);
            }
            finally
            {
                _inTrace--;
            }
            Flush();
        }

        /// <summary>
        /// Writes trace data, a message, and event information to the listener specific output.
        /// </summary>
        /// <param name="eventCache">A <see cref="T:System.Diagnostics.TraceEventCache"/> object that contains the current process ID, thread ID, and stack trace information.</param>
        /// <param name="source">A name used to identify the output, typically the name of the application that generated the trace event.</param>
        /// <param name="eventType">One of the <see cref="T:System.Diagnostics.TraceEventType"/> values specifying the type of event that has caused the trace.</param>
        /// <param name="id">A numeric event identifier.</param>
        /// <param name="format">A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        protected override void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // The format is expanded with the current culture before reaching the single-message
            // overload, so every event path ends in one mail.
            ProblemOnlyTraceEvent(eventCache, source, eventType, id, string.Format(CultureInfo.CurrentCulture, format, args));
        }


        /// <summary>
        /// When overridden in a derived class, writes the specified message to the listener you create in the derived class.
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void Write(string message)
        {
            // Write only accumulates text; nothing is sent until a WriteLine outside a trace or a
            // Flush.
            _startingMessage.Append(message);
        }

        /// <summary>
        /// When overridden in a derived class, writes a message to the listener you create in the derived class, followed by a line terminator.
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void WriteLine(string message)
        {
            // Inside a trace event the line becomes part of the pending mail body.
            if (_inTrace > 0)
            {
                _startingMessage.AppendLine(message);
                return;
            }

            // The lock keeps concurrent callers from interleaving mail building and the buffer
            // reset.
            lock (_lck)
            {
                try
                {
                    // ValidTo also creates the default SMTP client on first use, so it must run
                    // before the client is used below.
                    if (ValidTo() && ValidFrom())
                    {
                        string logMessage = _startingMessage.ToString();
                        // The level is read from the buffered text, e.g. "app Error: 5 : boom"
                        // gives "Error".
                        string level = GetLevel(logMessage);

                        MailFormatter _mailFormatter = (MailFormatter)Activator.CreateInstance(FormatedMailType);
                        _mailFormatter.ProductName = ProductName;
                        _mailFormatter.ProductVersion = ProductVersion;
                        _mailFormatter.SubjectLineStarter = SubjectLineStarter;
                        _mailFormatter.HostName = HostName;
                        _mailFormatter.HostVersion = HostVersion;
                        _mailFormatter.ErrorLevel = level;

                        _mailFormatter.GenerateMailHeader();
                        _mailFormatter.AddMessage(logMessage, message);

                        if (IncludeEnvironmentInfo)
                        {
                            _mailFormatter.AddFooterInformation();
                        }

                        if (ToAddress != null)
                        {
                            // Semicolon-separated recipient lists are rewritten with commas, the
                            // separator MailMessage accepts; the property itself is changed.
                            ToAddress = ToAddress.Replace(';', ',');
                        }


                        using (MailMessage mail = new MailMessage(FromAddress, ToAddress)
                        {
                            Subject = _mailFormatter.GenerateMailSubject(),
                            Body = _mailFormatter.Body,
                            IsBodyHtml = true
                        })
                        {
                            _smtpClient.Send(mail);
                        }
                    }
                    else
                    {
                        // Throws when either address is missing; the buffer is still cleared by
                        // the finally block.
                        throw CommonException.Create_MAILLISTENER_CONFIGURATION_ERROR();
                    }
                }
                finally
                {
                    // Clearing the buffer even on failure stops one bad message from being resent
                    // with the next.
                    _startingMessage.Length = 0;
                }
            }
        }


        /// <summary>
        /// Flushes the output buffer.
        /// </summary>
        public override void Flush()
        {
            // Sends only when text is pending, so an empty flush never produces a mail.
            if (_startingMessage.Length > 0)
            {
                WriteLine(string.Empty);
            }

            base.Flush();
        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        // The client is disposed even if it was injected through SetLogSmtp.
                        IDisposable smtpClient = _smtpClient;
                        if (smtpClient != null)
                        {
                            smtpClient.Dispose();
                        }
                        _disposed = true;
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// Gets the level.
        /// </summary>
        /// <param name="logMessage">The log message.</param>
        /// <returns>A string representing the level of the message.</returns>
        private static string GetLevel(string logMessage)
        {
            // Falls back to "TRACE" when the text is empty or its first colon-delimited part holds
            // no space.
            string level = "TRACE";
            if (!string.IsNullOrEmpty(logMessage))
            {
                string[] messageParts = logMessage.Split(':');
                if (messageParts.Length > 0 && messageParts[0] != null)
                {
                    string[] subParts = messageParts[0].Split(' ');
                    if (subParts.Length > 1)
                    {
                        // Returns the second space-separated word of the text before the first
                        // colon, e.g. "src Warning: 3 : msg" gives "Warning".
                        return subParts[1];
                    }
                }
            }

            return level;
        }

        /// <summary>
        /// Validates from.
        /// </summary>
        /// <returns>true if the <see cref="FromAddress"/> can be used; otherwise, false.</returns>
        private bool ValidFrom()
        {
            return !string.IsNullOrEmpty(FromAddress);
        }

        /// <summary>
        /// Validates to.
        /// </summary>
        /// <returns>true if the <see cref="ToAddress"/> can be used; otherwise, false.</returns>
        private bool ValidTo()
        {
            if (string.IsNullOrEmpty(ToAddress))
            {
                return false;
            }

            // Without an injected client, one is built from the current SmtpServer and SmtpPort;
            // later changes to those properties are not applied.
            if (_smtpClient == null)
            {
                _smtpClient = new LogSmtpClient(SmtpServer, SmtpPort);
            }

            return true;
        }
    }
}
