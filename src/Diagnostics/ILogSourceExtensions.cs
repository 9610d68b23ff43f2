/*
 * Builds log categories bound to a log source and runs a delegate inside a traced flow.
 * GetCategory creates the category and assigns LogSource, which fixes whether the category is
 * enabled. GetCategoryWithScope then stores the scope-name function and writes the enter line. The
 * core LogFlow<T> opens that scope in a using block, logs inputs, runs the delegate with the
 * category, and logs outputs. On failure it logs the exception or the cancellation and rethrows;
 * leaving the block writes the exit line. The other overloads, including the Calling and
 * Application variants, reach it, and the TResult versions add the return value to the logged
 * outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// The class represents extensions to <see cref="ILogSource"/> type
    /// </summary>
    public static class ILogSourceExtensions
    {
        /// <summary>
        /// The method represents a generic extension to <see cref="ILogSource"/> type to get LogCategory of <typeparamref name="T"/> type
        /// </summary>
        public static T GetCategory<T>(this ILogSource logSource)
            where T : LogCategory, new()
        {
            // Checked before anything else because the LogSource setter calls ShouldLogCategory on
            // the value straight away.
            Check.CheckIsNotNull(logSource, () => Check.ThrowNull("logSource"));

            var logCategory = new T();

            // Setting the source also caches whether this category code is enabled, so it must
            // happen before any ShouldLog call; reading LogSource while it is unset throws.
            logCategory.LogSource = logSource;

            return logCategory;
        }

        /// <summary>
        /// The method represents a generic extension to <see cref="ILogSource"/> type to log configuration informations
        /// </summary>
        public static ConfigurationLogCategory LogConfiguration(this ILogSource logSource, string moduleName)
        {
            // Only the module name is checked here; a null logSource is rejected inside
            // GetCategory.
            Check.CheckIsNotNull(moduleName, () => Check.ThrowNull("moduleName"));

            var configurationLogCategory = logSource.GetCategory<ConfigurationLogCategory>();

            configurationLogCategory.ModuleName = moduleName;

            return configurationLogCategory;
        }

        /// <summary>
        /// The method represents a generic extension to <see cref="ILogSource"/> type to get LogCategoryWithScope of <typeparamref name="T"/> type
        /// </summary>
        public static T GetCategoryWithScope<T>(this ILogSource logSource, Func<string> scopeName)
            where T : LogCategoryWithScope, new()
        {
            Check.CheckIsNotNull(scopeName, () => Check.ThrowNull("scopeName"));

            var logCategory = logSource.GetCategory<T>();
            // Must be set before LogEnter, whose scope prefix reads ScopeName and so calls this
            // function. The function runs on the first logged line, and only a non-null result is
            // cached.
            logCategory.ScopeNameFunction = scopeName;
            // Writes the enter line at the scope level when enabled. The caller receives a
            // category already inside its scope and disposes it to write the exit line.
            logCategory.LogEnter();

            return logCategory;
        }

        public static T GetCategoryWithScope<T>(this ILogSource logSource, string scopeName)
            where T : LogCategoryWithScope, new()
        {
            // The closure returns the same string on every call; a null name shows as the
            // unknown-scope placeholder.
            return logSource.GetCategoryWithScope<T>(() => scopeName);
        }

        /// <summary>
        /// The method represents a generic extension to <see cref="ILogSource"/> type to trace a flow
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void LogFlow<T>(this ILogSource logSource, Func<string> flowName, Func<IEnumerable<object>> flowInputs, Action<T> flow, Func<IEnumerable<object>> flowOutputs)
            where T : FlowLogCategory, new()
        {
            // Only flow is checked here. A null flowName is rejected by GetCategoryWithScope,
            // while a null flowInputs or flowOutputs is treated as empty.
            Check.CheckIsNotNull(flow, () => Check.ThrowNull("flow"));

            // Dispose writes the exit line both after the normal path and after the rethrow below.
            // The order is enter, inputs, flow, then outputs or exception, then exit.
            using(var flowCategory = logSource.GetCategoryWithScope<T>(flowName))
            {
                try
                {
                    // Log input parameters
                    if(flowCategory.ShouldLogInputParameters)
                    {
                        // The input function runs only when input parameters would be logged. A
                        // null function, a null result or an empty sequence writes nothing.
                        var flowInputsValues = flowInputs == null ? Enumerable.Empty<object>() : flowInputs();
                        if(flowInputsValues != null && flowInputsValues.ToArray().Count() > 0)
                        {
                            flowCategory.LogInputParameters(flowInputsValues);
                        }
                    }

                    // Call the flow
                    flow(flowCategory);

                    // Log the output parameters
                    if(flowCategory.ShouldLogOutputParameters)
                    {
                        // Evaluated after the flow, so outputs can read values the flow has set,
                        // as the TResult overload does with its captured result.
                        var flowOutputsValues = flowOutputs == null ? Enumerable.Empty<object>() : flowOutputs();
                        if(flowOutputsValues != null && flowOutputsValues.ToArray().Count() > 0)
                        {
                            flowCategory.LogOutputParameters(flowOutputsValues);
                        }
                    }
                }
                catch(Exception exception)
                {
                    // Logging runs inside the catch, so the original exception still reaches the
                    // rethrow below.
                    Action onException = () =>
                    {
                        // A cancellation becomes an output line ending in "<Operation has been
                        // canceled>" at the details level, not an exception report.
                        if(exception is OperationCanceledException)
                        {
                            // On ne trace pas l'exception pour une OperationCanceledException qui n'est pas à proprement parlé une erreur technique
                            if(flowCategory.ShouldLogOutputParameters)
                            {
                                flowCategory.LogOutputParameters(new[] { "Operation has been canceled" });
                            }
                        }
                        else
                        {
                            // Log the exception
                            if(flowCategory.ShouldLogException)
                            {
                                flowCategory.LogException(exception);
                            }
                        }
                    };
                    Action<Exception> silentExceptionHandler = (ex) => { };
                    // onException runs through ExceptionHelper.TryCatch with a handler whose body
                    // is empty.
                    ExceptionHelper.TryCatch(onException, silentExceptionHandler);

                    // Rethrow the exception to stack it
                    throw;
                }
            }
        }

        /// <summary>
        /// The method represents a generic extension to <see cref="ILogSource"/> type to trace a flow
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult LogFlow<T, TResult>(this ILogSource logSource, Func<string> flowName, Func<IEnumerable<object>> flowInputs, Func<T, TResult> flow, Func<IEnumerable<object>> flowOutputs)
            where T : FlowLogCategory, new()
        {
            // Holds default(TResult) until the flow returns. If the flow throws, the exception
            // propagates and this value is never returned.
            TResult result = default(TResult);

            // The closure assigns the captured result, so the output function, which runs after
            // the flow, can log it.
            logSource.LogFlow<T>(flowName, flowInputs, flowLogCategory =>
            {
                result = flow(flowLogCategory);
            }, () =>
            {
                IEnumerable<object> flowOutputsValues = flowOutputs != null ? flowOutputs() : Enumerable.Empty<object>();
                // With a null flowOutputs the result alone is still logged. Union keeps distinct
                // values under default equality, so an extra output equal to the result, or a
                // repeated one, is logged once. ToArray fixes the values so the emptiness check
                // and the formatting see the same ones.
                return ((object)result).Yield().Union(flowOutputsValues).ToArray();
            });

            return result;
        }


        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void LogFlow<T>(this ILogSource logSource, string flowName, Func<IEnumerable<object>> flowInputs, Action<T> flow, Func<IEnumerable<object>> flowOutputs)
            where T : FlowLogCategory, new()
        {
            // Wrapping the string selects the Func<string> overload; T is inferred from the type
            // of flow.
            logSource.LogFlow(() => flowName, flowInputs, flow, flowOutputs);
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult LogFlow<T, TResult>(this ILogSource logSource, string flowName, Func<IEnumerable<object>> flowInputs, Func<T, TResult> flow, Func<IEnumerable<object>> flowOutputs)
            where T : FlowLogCategory, new()
        {
            // Same wrapping, binding to the Func<string> TResult overload.
            return logSource.LogFlow(() => flowName, flowInputs, flow, flowOutputs);
        }

        public static void LogFlow<T>(this ILogSource logSource, string flowName, Action<T> flow)
            where T : FlowLogCategory, new()
        {
            // Null inputs and outputs mean only the enter, exit and exception lines are written.
            logSource.LogFlow(() => flowName, null, flow, null);
        }

        public static TResult LogFlow<T, TResult>(this ILogSource logSource, string flowName, Func<T, TResult> flow)
            where T : FlowLogCategory, new()
        {
            // Outputs are null, yet the TResult overload still logs the return value as the single
            // output.
            return logSource.LogFlow(() => flowName, null, flow, null);
        }

        #region Calling Flow

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void LogCallingFlow(this ILogSource logSource, string methodName, Func<IEnumerable<object>> methodParameters, Action<CallingFlowLogCategory> method, Func<IEnumerable<object>> methodOutputs)
        {
            // T is inferred as CallingFlowLogCategory from the delegate type, so the flow runs
            // under that category.
            logSource.LogFlow(methodName, methodParameters, method, methodOutputs);
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult LogCallingFlow<TResult>(this ILogSource logSource, string methodName, Func<IEnumerable<object>> methodParameters, Func<CallingFlowLogCategory, TResult> method, Func<IEnumerable<object>> methodOutputs)
        {
            return logSource.LogFlow(methodName, methodParameters, method, methodOutputs);
        }

        public static void LogCallingFlow(this ILogSource logSource, string methodName, Action<CallingFlowLogCategory> method)
        {
            logSource.LogFlow(methodName, method);
        }

        public static TResult LogCallingFlow<TResult>(this ILogSource logSource, string methodName, Func<CallingFlowLogCategory, TResult> method)
        {
            return logSource.LogFlow(methodName, method);
        }
        #endregion

        #region Application Flow
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void LogApplicationFlow(this ILogSource logSource, string functionName, Func<IEnumerable<object>> functionParameters, Action<ApplicationFlowLogCategory> function, Func<IEnumerable<object>> functionOutputs)
        {
            // Same routing as the calling-flow methods, with ApplicationFlowLogCategory inferred
            // as T.
            logSource.LogFlow(functionName, functionParameters, function, functionOutputs);
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult LogApplicationFlow<TResult>(this ILogSource logSource, string functionName, Func<IEnumerable<object>> functionParameters, Func<ApplicationFlowLogCategory, TResult> function, Func<IEnumerable<object>> functionOutputs)
        {
            return logSource.LogFlow(functionName, functionParameters, function, functionOutputs);
        }

        public static void LogApplicationFlow(this ILogSource logSource, string functionName, Action<ApplicationFlowLogCategory> function)
        {
            logSource.LogFlow(functionName, function);
        }

        public static TResult LogApplicationFlow<TResult>(this ILogSource logSource, string functionName, Func<ApplicationFlowLogCategory, TResult> function)
        {
            return logSource.LogFlow(functionName, function);
        }
        #endregion
    }
}
