using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Standardized interface to logging in FEC
    /// </summary>
    /// <remarks>
    /// Wrapper arround the .NET <see cref="Trace"/> to ensure naming convention and implicit type casting.
    /// </remarks>
    public static class CbpTrace
    {
        /// <summary>
        /// Indicate if the trace system is activated
        /// </summary>
        /// <remarks>
        /// Returns true only if there is at least one listener configured in the application.
        /// </remarks>
        public static bool IsTracing
        {
            // Trace.Listeners holds the default listener unless configuration clears it, so this
            // is usually true.
            get { return Trace.Listeners.Count > 0; }
        }

        /// <summary>
        /// Trace an error message
        /// </summary>
        /// <param name="message">Message to trace</param>
        public static void TraceError(string message)
        {
            Check.ArgumentNotNull(message,"message");
            Trace.TraceError(message);
        }

        /// <summary>
        /// Trace an error message
        /// </summary>
        /// <param name="message">Message to trace</param>
        /// <param name="category">Computer produced message category</param>
        public static void TraceError(string message, string category)
        {
            Check.ArgumentNotNull(message, "message");
            Check.ArgumentNotNull(category, "category");
            // Produces "category: message", a prefix MailTraceListener reads when it extracts the
            // level.
            Trace.TraceError("{0}: {1}", category, message);
        }

        /// <summary>
        /// Trace a warning message
        /// </summary>
        /// <param name="message">Message to trace</param>
        public static void TraceWarning(string message)
        {
            Check.ArgumentNotNull(message, "message");
            Trace.TraceWarning(message);
        }

        /// <summary>
        /// Trace a warning message
        /// </summary>
        /// <param name="message">Message to trace</param>
        /// <param name="category">Computer produced message category</param>
        public static void TraceWarning(string message, string category)
        {
            Check.ArgumentNotNull(message, "message");
            Check.ArgumentNotNull(category, "category");
            Trace.TraceWarning("{0}: {1}", category, message);
        }

        /// <summary>
        /// Trace an information message
        /// </summary>
        /// <param name="message">Message to trace</param>
        public static void TraceInformation(string message)
        {
            Check.ArgumentNotNull(message, "message");
            Trace.TraceInformation(message);
        }

        /// <summary>
        /// Trace an information message
        /// </summary>
        /// <param name="message">Message to trace</param>
        /// <param name="category">Computer produced message category</param>
        public static void TraceInformation(string message, string category)
        {
            Check.ArgumentNotNull(message, "message");
            Check.ArgumentNotNull(category, "category");
            Trace.TraceInformation("{0}: {1}", category, message);
        }

        /// <summary>
        /// Trace an information message
        /// </summary>
        /// <param name="message">Message to trace</param>
        public static void TraceVerbose(string message)
        {
            Check.ArgumentNotNull(message, "message");
            // Written at information level, since Trace has no separate verbose method.
            Trace.TraceInformation(message);
        }

        /// <summary>
        /// Trace an information message
        /// </summary>
        /// <param name="message">Message to trace</param>
        /// <param name="category">Computer produced message category</param>
        public static void TraceVerbose(string message, string category)
        {
            Check.ArgumentNotNull(message, "message");
            Check.ArgumentNotNull(category, "category");
            Trace.TraceInformation("{0}: {1}", category, message);
        }
    }
}
