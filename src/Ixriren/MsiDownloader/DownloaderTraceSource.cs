using System.Diagnostics;
using System.Globalization;

namespace Ixriren.MsiDownloader
{
    /// <summary>
    /// Provides access to the internal TraceSource used by the downloader.
    /// </summary>
    public static class DownloaderTraceSource
    {
        /// <summary>
        /// Created once, on first use of the class. At Information level, Verbose events are
        /// filtered out.
        /// </summary>
        static TraceSource _downloaderTraceSource = new TraceSource(MsiDownloaderConstants.DownloaderTraceSourceName, System.Diagnostics.SourceLevels.Information);

        /// <summary>
        /// Gets the trace source instance used by the downloader.
        /// </summary>
        public static TraceSource Instance
        {
            get { return _downloaderTraceSource; }
        }

        /// <summary>
        /// Writes the specified message to the TraceSource.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="traceMessage">The message.</param>
        public static void Trace(TraceEventType traceLevel, string traceMessage)
        {
            // The text is written unformatted, so braces in it need no escaping. The event id is
            // always 0.
            Instance.TraceEvent(traceLevel, 0, traceMessage);
        }

        /// <summary>
        /// Writes a formatted message to the TraceSource.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="traceMessage">The message format.</param>
        /// <param name="args">The arguments.</param>
        public static void Trace(TraceEventType traceLevel, string traceMessage, params object[] args)
        {
            // InvariantCulture keeps numbers and dates the same in trace output under every UI
            // culture. A stray brace, or a placeholder index beyond args, throws FormatException.
            Instance.TraceEvent(traceLevel, 0, string.Format(CultureInfo.InvariantCulture, traceMessage, args));
        }
    }
}
