/*
 * Forwards trace data, events and transfers to a wrapped EventLogTraceListener for the given event
 * source, through ProblemOnlyTraceListener's hooks. When IncludeIdentity is set, which is the
 * default, event messages get the current principal's identity name and " | " in front. Data and
 * transfers pass through unchanged. Write and WriteLine do nothing, so only structured trace calls
 * reach the event log.
 */
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace Ixriren.Framework.Diagnostics
{
    public class CustomEventLogTraceListener : ProblemOnlyTraceListener
    {
        private const string TRACE_SEPARATOR = " | ";

        private EventLogTraceListener _eventLogTraceListener;

        public CustomEventLogTraceListener(string source)
        {
            _eventLogTraceListener = new EventLogTraceListener(source);
            this.IncludeIdentity = true;
        }

        public bool IncludeIdentity { get; set; }
        
        protected override void ProblemOnlyTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
             _eventLogTraceListener.TraceData(eventCache, source, eventType, id, data);
        }

        protected override void ProblemOnlyTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            _eventLogTraceListener.TraceData(eventCache, source, eventType, id, data);
        }

        protected override void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // An event without a message is sent with an empty message, which still receives the
            // identity prefix, e.g. "name | ".
            ProblemOnlyTraceEvent(eventCache, source, eventType, id, string.Empty);
        }

        protected override void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            _eventLogTraceListener.TraceEvent(eventCache, source, eventType, id, FormatMessage(this.IncludeIdentity, message));
        }

        protected override void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // The format arguments are expanded with the current culture before the prefix is
            // added, so the identity name is never parsed as a format string.
            ProblemOnlyTraceEvent(eventCache, source, eventType, id, string.Format(CultureInfo.CurrentCulture, format, args));
        }

        protected override void SecuredTraceTransfer(TraceEventCache eventCache, string source, int id, string message, System.Guid relatedActivityId)
        {
            _eventLogTraceListener.TraceTransfer(eventCache, source, id, message, relatedActivityId);
        }

        public override void Write(string message)
        {
            // Voir la spécification, il est demandé de ne pas loguer lorsque le Write est appelé.
            return;
        }

        public override void WriteLine(string message)
        {
            // Voir la spécification, il est demandé de ne pas loguer lorsque le Write est appelé.
            return;
        }

        private static string FormatMessage(bool includeIdentity, string message)
        {
            if (includeIdentity)
            {
                // A null Identity gives an empty name, so the text becomes " | message"; with
                // identity "svc" and message "m" it is "svc | m".
                return string.Join(TRACE_SEPARATOR, Thread.CurrentPrincipal.Identity != null ? Thread.CurrentPrincipal.Identity.Name : string.Empty, message);
            }
            return message;
        }
    }
}
