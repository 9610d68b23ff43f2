using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Base pour les implémentations de TraceListener qui sécurisent les appel à leur méthodes.
    /// </summary>
    public abstract class SecuredCallTraceListener : TraceListener
    {
        /// <summary>
        /// Once this field is set it is never cleared, so the listener stays muted from the first
        /// failure onward.
        /// </summary>
        private Exception _error;

        /// <summary>
        /// Initialise la classe <see cref="SecuredCallTraceListener"/>.
        /// </summary>
        protected SecuredCallTraceListener()
        {
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="HasError"/> et <see cref="Error"/>.</remarks>
        public sealed override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Every public entry point is sealed and goes through SecuredTrace, so no exception
            // from a derived class ever reaches the Trace caller.
            SecuredTrace(() => SecuredTraceData(eventCache, source, eventType, id, data));
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="HasError"/> et <see cref="Error"/>.</remarks>
        public sealed override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            // The params array is captured by the lambda and passed through as is.
            SecuredTrace(() => SecuredTraceData(eventCache, source, eventType, id, data));
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="HasError"/> et <see cref="Error"/>.</remarks>
        public sealed override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // Goes through the same guard as the other overloads; after an error this call does
            // nothing.
            SecuredTrace(() => SecuredTraceEvent(eventCache, source, eventType, id));
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="HasError"/> et <see cref="Error"/>.</remarks>
        public sealed override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // A failure while writing this message is stored in Error rather than thrown.
            SecuredTrace(() => SecuredTraceEvent(eventCache, source, eventType, id, message));
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="HasError"/> et <see cref="Error"/>.</remarks>
        public sealed override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // The formatting of format and args happens inside the guarded call, so a bad format
            // string ends up in Error as well.
            SecuredTrace(() => SecuredTraceEvent(eventCache, source, eventType, id, format, args));
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un transfert logique d'événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="message">A message to write.</param>
        /// <param name="relatedActivityId">The new <see cref="T:System.Guid"/> that identifies the related activity.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="HasError"/> et <see cref="Error"/>.</remarks>
        public sealed override void TraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            // Transfers are guarded too, but ProblemOnlyTraceListener does not filter them by
            // type.
            SecuredTrace(() => SecuredTraceTransfer(eventCache, source, id, message, relatedActivityId));
        }

        /// <summary>
        /// Est-ce que la classe a provoqué une erreur ?
        /// </summary>
        /// <value><c>true</c> si la classe a provoqué une erreur; sinon, <c>false</c>.</value>
        public bool HasError
        {
            get
            {
                // True as soon as one call has failed; nothing in this class resets it.
                return Error != null;
            }
        }

        /// <summary>
        /// Dernière erreur rencontrée.
        /// </summary>
        /// <value>L'erreur.</value>
        public Exception Error
        {
            get
            {
                return _error;
            }

            // Setting the error also reports it to the Windows event log, which is the only trace
            // of the failure outside this object.
            private set
            {
                _error = value;

                // This runs inside the catch handler; an exception thrown here is not caught by
                // this setter.
                TraceListenerHelper.LogTraceListenerError(value, this);
            }
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        protected virtual void SecuredTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // The default implementation defers to TraceListener, which formats the data and calls
            // Write or WriteLine.
            base.TraceData(eventCache, source, eventType, id, data);
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        protected virtual void SecuredTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            // Array data is joined by the base implementation.
            base.TraceData(eventCache, source, eventType, id, data);
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        protected virtual void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // Overrides replace the base output; see CustomFileTraceListener.
            base.TraceEvent(eventCache, source, eventType, id);
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        protected virtual void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // The base implementation writes a header and then the message through WriteLine.
            base.TraceEvent(eventCache, source, eventType, id, message);
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="format">A format string that contains zero or more format items, which correspond to objects in the args array.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        protected virtual void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // Formatting happens in the base implementation when this is not overridden.
            base.TraceEvent(eventCache, source, eventType, id, format, args);
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un transfert logique d'événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="message">A message to write.</param>
        /// <param name="relatedActivityId">The new <see cref="T:System.Guid"/> that identifies the related activity.</param>
        protected virtual void SecuredTraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            // The base implementation writes the message together with the related activity id.
            base.TraceTransfer(eventCache, source, id, message, relatedActivityId);
        }

        /// <summary>
        /// Skips all work after the first error, so a broken listener never retries and never
        /// floods the event log.
        /// </summary>
        private void SecuredTrace(Action action)
        {
            if (!HasError)
            {
                // The exception becomes the stored Error, and setting it also writes an event log
                // entry.
                ExceptionHelper.TryCatch(() => action(), exception => Error = exception);
            }
        }
    }
}
