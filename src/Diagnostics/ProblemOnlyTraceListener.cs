using System;
using System.Diagnostics;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Base pour les implémentations de TraceListener qui ne tiennent en compte que les problèmes sur Trace.
    /// </summary>
    public abstract class ProblemOnlyTraceListener : SecuredCallTraceListener
    {
        /// <summary>
        /// Initialise la classe <see cref="ProblemOnlyTraceListener"/>.
        /// </summary>
        protected ProblemOnlyTraceListener()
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
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="TraceListener.HasError"/> et <see cref="TraceListener.Error"/>.</remarks>
        protected sealed override void SecuredTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Only Error, Warning and Critical events reach the overridable ProblemOnlyTraceData;
            // every other event type is dropped here before any derived code runs.
            ProblemOnlyTrace(eventType, () => ProblemOnlyTraceData(eventCache, source, eventType, id, data));
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="TraceListener.HasError"/> et <see cref="TraceListener.Error"/>.</remarks>
        protected sealed override void SecuredTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            // Same filter as the single-object overload; the data array is passed through
            // unchanged.
            ProblemOnlyTrace(eventType, () => ProblemOnlyTraceData(eventCache, source, eventType, id, data));
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="TraceListener.HasError"/> et <see cref="TraceListener.Error"/>.</remarks>
        protected sealed override void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // An event without a message is still filtered on its type, so Information or Verbose
            // calls produce nothing.
            ProblemOnlyTrace(eventType, () => ProblemOnlyTraceEvent(eventCache, source, eventType, id));
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="TraceListener.HasError"/> et <see cref="TraceListener.Error"/>.</remarks>
        protected sealed override void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // The filter uses only the event type, never the message content.
            ProblemOnlyTrace(eventType, () => ProblemOnlyTraceEvent(eventCache, source, eventType, id, message));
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
        /// <remarks>Toutes les exceptions de cette méthode sont interceptées et sauvegardées dans <see cref="TraceListener.HasError"/> et <see cref="TraceListener.Error"/>.</remarks>
        protected sealed override void SecuredTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // The format is not applied here; args travel unformatted to ProblemOnlyTraceEvent, so
            // events that are filtered out cost no formatting.
            ProblemOnlyTrace(eventType, () => ProblemOnlyTraceEvent(eventCache, source, eventType, id, format, args));
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        protected virtual void ProblemOnlyTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Default behaviour falls through to SecuredCallTraceListener, which writes through
            // the standard TraceListener path, so exceptions from it are still caught one level
            // up.
            base.SecuredTraceData(eventCache, source, eventType, id, data);
        }

        /// <summary>
        /// Méthode sécurisée de traçage de données.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">The id of the trace event.</param>
        /// <param name="data">The trace data to emit.</param>
        protected virtual void ProblemOnlyTraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            // Overriding this replaces the base output for array data only; the single-object
            // overload is separate.
            base.SecuredTraceData(eventCache, source, eventType, id, data);
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        protected virtual void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // Reached only for problem levels, because the sealed entry point filters first.
            base.SecuredTraceEvent(eventCache, source, eventType, id);
        }

        /// <summary>
        /// Méthode sécurisée de traçage d'un événement.
        /// </summary>
        /// <param name="eventCache">The context information provided by System.Diagnostics.TraceListener.</param>
        /// <param name="source">The source name.</param>
        /// <param name="eventType">The type of trace event.</param>
        /// <param name="id">A numeric identifier for the event.</param>
        /// <param name="message">A message to write.</param>
        protected virtual void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Derived listeners override this to send problem messages elsewhere; calling base
            // keeps the standard TraceListener output.
            base.SecuredTraceEvent(eventCache, source, eventType, id, message);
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
        protected virtual void ProblemOnlyTraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // Formatting of format and args is left to the base TraceListener.TraceEvent.
            base.SecuredTraceEvent(eventCache, source, eventType, id, format, args);
        }

        /// <summary>
        /// Runs the action only for Error, Warning and Critical. Any other value, including Start,
        /// Stop, Suspend, Resume and Transfer, falls through silently. TraceTransfer is not routed
        /// through this filter.
        /// </summary>
        private static void ProblemOnlyTrace(TraceEventType eventType, Action action)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
            switch (eventType)
            {
                case TraceEventType.Error:
                case TraceEventType.Warning:
                case TraceEventType.Critical:
                    action();
                    break;
            }
        }
    }
}
