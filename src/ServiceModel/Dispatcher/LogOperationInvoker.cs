/*
 * Wraps another WCF operation invoker so that each synchronous call, and each half of an
 * asynchronous call, runs inside an application flow log entry named after the service and action.
 * Each call hands LogFlow a name factory, an inputs factory, a body that forwards to the inner
 * invoker, and an outputs factory. If the inner call throws, the exception is tagged with the
 * flow's logical operation id under the key that ExceptionErrorHandler reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework.ServiceModel.Dispatcher
{
    /// <summary>
    /// Invoker sur une opération de service WCF pour la gestion de log
    /// </summary>
    internal class LogOperationInvoker : System.ServiceModel.Dispatcher.IOperationInvoker
    {
        public LogOperationInvoker(System.ServiceModel.Dispatcher.IOperationInvoker inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// The wrapped invoker; every member delegates to it.
        /// </summary>
        private System.ServiceModel.Dispatcher.IOperationInvoker _inner;

        private ILogSource _logSource;
        private ILogSource Log
        {
            get
            {
                // Looked up on first use from the current host hub rather than at construction:
                // the hub of a HubServiceHost, else the default WCF host hub.
                if (_logSource == null)
                    _logSource = ((OperationContext.Current.Host as IHubServiceHost)?.CurrentHub ?? HubServiceHost<Ixriren.Framework.Services.Configurator.WcfHostConfigurator>.CurrentServiceHostHub).GetService<Ixriren.Framework.Services.Log.ILogService>().GetLogSource(ServiceModelLogSourceReference.Instance.SourceCode);
                return _logSource;
            }
        }

        public object[] AllocateInputs()
        {
            return _inner.AllocateInputs();
        }

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            // The result and outputs are gathered in locals because an out parameter cannot be
            // assigned inside a lambda; they are copied out after LogFlow returns.
            object invokeResult = null;
            object[] invokeOutputs = null;
            Log.LogFlow<ApplicationFlowLogCategory>(
                () => LogOperationInvoker.FlowName(),
                () => inputs,
                functionalCategory =>
                {
                    try
                    {
                        invokeResult = this._inner.Invoke(instance, inputs, out invokeOutputs);
                    }
                    catch (Exception exception)
                    {
                        // The exception is tagged only when the category would log at Error level;
                        // ExceptionErrorHandler appends this id as a reference when fault details
                        // are off.
                        if (functionalCategory.ShouldLog(LogLevel.Error))
                            exception.Data[ExceptionErrorHandler.TrackingIdExceptionAttribute] = functionalCategory.LogicalOperationId;
                        // Rethrows with the original stack trace so the failure still reaches the
                        // caller.
                        throw;
                    }
                },
                () => invokeResult.Yield().Union(invokeOutputs));

            outputs = invokeOutputs;
            return invokeResult;
        }

        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            IAsyncResult result = null;
            // The inner async result is returned unchanged, and no outputs factory is passed
            // because outputs only exist once InvokeEnd runs.
            Log.LogFlow<ApplicationFlowLogCategory>(
                () => LogOperationInvoker.FlowName(),
                () => inputs,
                functionalCategory =>
                {
                    try
                    {
                        result = _inner.InvokeBegin(instance, inputs, callback, state);

                    }
                    catch (Exception exception)
                    {
                        if (functionalCategory.ShouldLog(LogLevel.Error))
                            exception.Data[ExceptionErrorHandler.TrackingIdExceptionAttribute] = functionalCategory.LogicalOperationId;
                        throw;
                    }
                },
                null
                );
            return result;
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            object invokeResult = null;
            object[] invokeOutputs = null;


            // The inputs belonged to InvokeBegin, so null is passed for them; this half makes its
            // own LogFlow call under the same name.
            Log.LogFlow<ApplicationFlowLogCategory>(
                () => LogOperationInvoker.FlowName(),
                null /* Log input not available */,
                functionalCategory =>
                {
                    try
                    {
                        invokeResult = this._inner.InvokeEnd(instance, out invokeOutputs, result);
                    }
                    catch (Exception exception)
                    {
                        if (functionalCategory.ShouldLog(LogLevel.Error))
                            exception.Data[ExceptionErrorHandler.TrackingIdExceptionAttribute] = functionalCategory.LogicalOperationId;
                        throw;
                    }
                },
                () => invokeResult.Yield().Union(invokeOutputs));

            outputs = invokeOutputs;
            return invokeResult;
        }

        public bool IsSynchronous
        {
            get { return _inner.IsSynchronous; }
        }

        private static string FlowName()
        {
            var currentContext = OperationContext.Current;
            string service = currentContext.EndpointDispatcher.EndpointAddress.Uri.PathAndQuery.Split('/').Last();
            string action = currentContext.IncomingMessageHeaders.Action != null
                ? currentContext.IncomingMessageHeaders.Action.Split('/').Last()
                : currentContext.IncomingMessageHeaders.To.AbsolutePath.Split('/').Last();

            return String.Join(" - ", service, action);
        }
    }
}
