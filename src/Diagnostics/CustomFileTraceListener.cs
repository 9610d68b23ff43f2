using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Ixriren.Framework.Threading;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Trace vers un fichier local.
    /// </summary>
    public class CustomFileTraceListener : SecuredCallTraceListener
    {
        /// <summary>
        /// Modèle de date utilisé dans les fichiers de traces.
        /// </summary>
        private const string DATE_FORMAT = "MM/dd/yyyy HH:mm:ss.fff";

        /// <summary>
        /// Séparateur entre les différentes parties locales d'une trace.
        /// </summary>
        private const string TRACE_SEPARATOR = " | ";

        /// <summary>
        /// Séparateur entre le nom du fichier de trace et son numéro.
        /// </summary>
        private const string ROLLING_LOG_SEPARATOR = ".";

        /// <summary>
        /// Rolling is off by default, so the file grows without limit unless Rolling is set.
        /// </summary>
        private bool _rolling;
        private long _maxFileSize = 20971520; // 20 Mo
        private int _maxBackups = 5;

        /// <summary>
        /// Obtient ou définit la taille maximale d'un fichier de trace avant de faire un roulement.
        /// </summary>
        /// <value>La taille maximale d'un fichier.</value>
        public long MaxFileSize
        {
            get
            {
                // A zero or negative size from configuration falls back to 20 MB (20 × 1024 × 1024
                // bytes).
                if (_maxFileSize <= 0)
                {
                    _maxFileSize = 20971520; // 20 Mo
                }

                return _maxFileSize;
            }

            set
            {
                _maxFileSize = value;
            }
        }

        /// <summary>
        /// Obtient ou définit si la création de répertoire est permise (défini par propriété pour compatibilité avec les configurations existantes).
        /// </summary>
        /// <value>Si la création de répertoire est permise.</value>
        public bool CreateDirectory { get; set; }

        /// <summary>
        /// Obtient ou définit si les fichiers de trace doivent faire un roulement lorsque la taille maximale est atteinte.
        /// </summary>
        /// <value>Si on doit faire un roulement.</value>
        public bool Rolling
        {
            get
            {
                return _rolling;
            }

            set
            {
                _rolling = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nombre maximum de fichiers de trace pour le roulement.
        /// </summary>
        /// <value>Le nombre maximum de roulement.</value>
        public int MaxBackups
        {
            get
            {
                // A negative value is treated as 0, which Roll reads as an unlimited number of
                // backups.
                if (_maxBackups < 0)
                {
                    _maxBackups = 0;
                }

                return _maxBackups;
            }

            set
            {
                _maxBackups = value;
            }
        }

        /// <summary>
        /// Initialise la classe <see cref="CustomFileTraceListener"/>.
        /// </summary>
        public CustomFileTraceListener()
        {
        }

        /// <summary>
        /// Initialise la classe <see cref="CustomFileTraceListener"/>.
        /// </summary>
        /// <param name="fileName">Nom du fichier utilisé pour les traces.</param>
        public CustomFileTraceListener(string fileName)
        {
            FileName = fileName;
        }

        #region IO Method

        /// <summary>
        /// Writes take a lock file next to the log, FileName plus ".lck", so other processes
        /// writing the same log are serialized. The size check and roll happen inside that lock,
        /// and the file is opened and closed for every message.
        /// </summary>
        private void DoWrite(Func<StreamWriter, Action<string>> writeMethod, string message)
        {
            // With no file name configured, every write is silently dropped.
            if (string.IsNullOrWhiteSpace(FileName))
            {
                return;
            }

            EnsureFolder();

            var lockerName = FileName + ".lck";
            using (new LockFileWaitHandle(lockerName))
            {
                RollBeforeWrite();

                var writer = OpenOrCreateFile();
                if (writer != null)
                {
                    using (writer)
                    {
                        writeMethod(writer)(message);
                    }
                }
            }
        }

        private StreamWriter OpenOrCreateFile()
        {
            if (string.IsNullOrWhiteSpace(FileName))
            {
                return null;
            }

            // Opens in append mode. If constructing the writer fails, the partly built writer is
            // closed, so no handle is left open.
            if (File.Exists(FileName))
            {
                StreamWriter sw = null;
                StreamWriter swRes = null;
                try
                {
                    sw = new StreamWriter(FileName, true);
                    sw.BaseStream.Seek(0, SeekOrigin.End);

                    swRes = sw;
                    sw = null;
                }
                finally
                {
                    if (sw != null)
                        sw.Close();
                }
                return swRes;
            }
            // The file is created and closed first, then reopened; a new file is written with the
            // StreamWriter's default encoding.
            using (File.Create(FileName, 1, FileOptions.None))
            {
            }
            return new StreamWriter(FileName);
        }

        private void EnsureFolder()
        {
            if (!CreateDirectory)
            {
                return;
            }
            // Directory.CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
        }

        #endregion

        #region Rolling the file

        private void RollBeforeWrite()
        {
            if (Rolling)
            {
                // Check the size of the log file and roll if needed.
                var fi = new FileInfo(FileName);
                if (fi != null && fi.Exists)
                {
                    // The check runs before the write, so a file can exceed MaxFileSize by one
                    // message. Example: a 20 MB limit and a 30 KB message give a file of about
                    // 20.03 MB, rolled on the next write.
                    if (fi.Length >= MaxFileSize)
                    {
                        Roll();
                    }
                }
            }
        }

        private void Roll()
        {
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(FileName);
            var extension = Path.GetExtension(FileName);
            var folder = Path.GetDirectoryName(FileName);

            switch (MaxBackups)
            {
                case 0:
                {
                    // If MaxBackups is zero, the number of backups is not limited: roll up to the next index.
                    var maxLogFile = Directory.GetFiles(folder, fileNameWithoutExtension + ".*" + extension).Where(x => Path.GetFileName(x).StartsWith(fileNameWithoutExtension, StringComparison.Ordinal)).Count() + 1;
                    Roll(maxLogFile);
                    break;
                }
                case 1:
                {
                    // If MaxBackups is one, then we want to delete the log and start over.
                    // We don't have to worry about file names at all.
                    File.Delete(FileName);
                    break;
                }
                default:
                {
                    // Always roll to FileName.1.ext, keeping at most MaxBackups - 1 backups.
                    Roll(MaxBackups - 1);
                    break;
                }
            }
        }

        private void Roll(int maxLogFile)
        {
            var logFileNameWithoutExtension = Path.GetFileNameWithoutExtension(FileName);
            var extension = Path.GetExtension(FileName);
            var folder = Path.GetDirectoryName(FileName);

            // Delete the oldest backup.
            var logFileName = Path.Combine(folder, logFileNameWithoutExtension + ROLLING_LOG_SEPARATOR + maxLogFile + extension);

            if (File.Exists(logFileName))
            {
                // Frees the highest index first, so shifting into it cannot collide with an
                // existing file.
                File.Delete(logFileName);
            }

            // Move up the logs
            //  start with the last one so that we move it out of the way
            //  Example: when rolling Foo.1.txt to Foo.2.txt, we need to make sure that we movedFoo.2.txt out of the way
            for (var i = maxLogFile - 1; i >= 1; i--)
            {
                var sourceLog = Path.Combine(folder, logFileNameWithoutExtension + ROLLING_LOG_SEPARATOR + i + extension);
                if (File.Exists(sourceLog))
                {
                    File.Move(
                        sourceLog,
                        Path.Combine(folder, logFileNameWithoutExtension + ROLLING_LOG_SEPARATOR + (i + 1) + extension));
                }
            }

            // Now we can finally rename the current file as .1.ext.
            File.Move(FileName, Path.Combine(folder, logFileNameWithoutExtension + ROLLING_LOG_SEPARATOR + 1 + extension));
        }

        #endregion

        #region Surcharge de TraceListener

        /// <summary>
        /// Detecte si l'implémentation est "thread-safe".
        /// </summary>
        /// <value><c>true</c> si l'implémentation est "thread-safe"; sinon, <c>false</c>.</value>
        public override bool IsThreadSafe
        {
            get
            {
                // Declared thread-safe because each write happens under the lock file. The Trace
                // infrastructure therefore does not take its global lock around calls to this
                // listener.
                return true;
            }
        }

        /// <summary>
        /// Traçage sécurisé d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        protected override void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // An event without a message is written as a header line only.
            this.SecuredTraceEvent(eventCache, source, eventType, id, string.Empty);
        }

        /// <summary>
        /// Traçage sécurisé d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        protected override void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Source and id are not written; only the options-driven fields, the level, the user
            // name and the message are.
            Write(FormatMessage(eventCache, eventType, TraceOutputOptions, message));
        }

        /// <summary>
        /// Traçage sécurisé d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        protected override void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // Formatting uses the current culture, unlike the invariant date and timestamp fields.
            this.SecuredTraceEvent(eventCache, source, eventType, id, string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Ecriture de message en utilisant la mise en forme.
        /// </summary>
        /// <param name="message">Message a ecrire dans le fichier.</param>
        public override void Write(string message)
        {
            this.DoWrite(x => x.Write, message);
        }

        /// <summary>
        /// Ecriture de message en utilisant la mise en forme.
        /// </summary>
        /// <param name="message">Message a ecrire dans le fichier.</param>
        public override void WriteLine(string message)
        {
            this.DoWrite(x => x.WriteLine, message);
        }

        /// <summary>
        /// Every non-empty line becomes part of one block: the first gets the header fields joined
        /// by " | ", and each following line is indented with a tab. An empty message yields an
        /// empty string, so nothing is written.
        /// </summary>
        private static string FormatMessage(TraceEventCache eventCache, TraceEventType eventType, TraceOptions options, string message)
        {
            if (message != null)
            {
                var traceContent = new StringBuilder();
                var firstTraceLine = true;

                foreach (var traceLine in message.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (firstTraceLine)
                    {
                        traceContent.Append(string.Join(TRACE_SEPARATOR, GetTraceData(eventCache, eventType, options, traceLine)));
                        firstTraceLine = false;
                    }
                    else
                    {
                        traceContent.Append('\t');
                        traceContent.Append(traceLine);
                    }

                    traceContent.AppendLine();
                }

                return traceContent.ToString();
            }

            return message;
        }

        private static IEnumerable<string> GetTraceData(TraceEventCache eventCache, TraceEventType eventType, TraceOptions options, string message)
        {
            if (options.Has(TraceOptions.DateTime))
            {
                // Dates are written in UTC with a fixed format whatever the machine culture.
                yield return eventCache.DateTime.ToUniversalTime().ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            }

            if (options.Has(TraceOptions.Timestamp))
            {
                yield return eventCache.Timestamp.ToString(CultureInfo.InvariantCulture);
            }

            if (options.Has(TraceOptions.ProcessId))
            {
                yield return eventCache.ProcessId.ToString();
            }

            if (options.Has(TraceOptions.ThreadId))
            {
                yield return eventCache.ThreadId.ToString();
            }

            if (options.Has(TraceOptions.LogicalOperationStack))
            {
                // The stack is reversed so that the outermost operation comes first.
                yield return string.Join(",", eventCache.LogicalOperationStack.ToArray().Reverse());
            }

            yield return GetLevelStr(eventType);

            var principalIdentityName = string.Empty;
            // The user name is always written, even when empty, so the number of fields stays
            // fixed for a given options set.
            var identity = Thread.CurrentPrincipal.Identity;
            if (identity != null)
            {
                try
                {
                    principalIdentityName = identity.Name;
                }
                catch (ObjectDisposedException)
                {
                    // A disposed identity must not make the whole trace fail.
                    principalIdentityName = "<Disposed>";
                }
            }
            yield return principalIdentityName;

            yield return message;
        }

        private static string GetLevelStr(TraceEventType eventType)
        {
            // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
            switch (eventType)
            {
                case TraceEventType.Error:
                    return "ERR";
                case TraceEventType.Critical:
                    return "CRI";
                case TraceEventType.Information:
                    return "INF";
                case TraceEventType.Warning:
                    return "WRN";
                case TraceEventType.Verbose:
                    return "VER";
            }
            return "???";
        }
        #endregion
        #region Propriétés

        private string _fileName = string.Empty;

        /// <summary>
        /// Obtient ou définit le nom du fichier de trace.
        /// </summary>
        /// <value>Le nom du fichier de trace.</value>
        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                // Environment variables are expanded first, then the result is resolved through
                // ApplicationPlatform. Blank input is stored as an empty string, which turns
                // writing off.
                _fileName = string.IsNullOrWhiteSpace(value) ? string.Empty : Environment.ExpandEnvironmentVariables(value);
                _fileName = string.IsNullOrWhiteSpace(_fileName) ? string.Empty : ApplicationPlatform.ResolveApplicationPlatformDataFolderName(_fileName);
            }
        }

        #endregion
    }
}
