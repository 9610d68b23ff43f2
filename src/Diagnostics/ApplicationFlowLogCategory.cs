/*
 * Logs application-flow scopes at Information level under the functional category, and wraps each
 * scope in a System.Diagnostics logical operation. Entering starts an operation identified by a
 * new Guid, and disposing stops it. The Guid stays readable until disposal, so callers can
 * correlate the entries of one scope.
 */
using System;
using System.Diagnostics;

namespace Ixriren.Framework.Diagnostics
{
    public class ApplicationFlowLogCategory : FlowLogCategory
    {
        private const string APPLICATION_FLOW_CATEGORY = "ApplicationFlow";
        /// <summary>
        /// Null before LogEnter and after Dispose, which lets Dispose stop only an operation this
        /// instance started.
        /// </summary>
        private Guid? _logicalOperationId;

        public ApplicationFlowLogCategory()
            : base(APPLICATION_FLOW_CATEGORY, LogLevel.Information, LogLevel.Information)
        {
        }

        public override string Category
        {
            get { return CbpMessageIDConstants.FunctionalLogCategory; }
        }

        protected override string ScopeMessage
        {
            get { return CbpMessageIDConstants.GetFunction(ScopeName); }
        }

        internal override void LogEnter()
        {
            _logicalOperationId = Guid.NewGuid();
            // The operation starts before base.LogEnter, so whatever the base writes on entry is
            // already inside it.
            Trace.CorrelationManager.StartLogicalOperation(_logicalOperationId);

            base.LogEnter();
        }

        public Guid? LogicalOperationId
        {
            get { return _logicalOperationId; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // A repeated Dispose finds null here and does not pop the logical operation stack a
            // second time.
            if (_logicalOperationId.HasValue)
            {
                Trace.CorrelationManager.StopLogicalOperation();
                _logicalOperationId = null;
            }
        }
    }
}
