/*
 * Logs calling-flow scopes at Verbose level under the technical category, with the scope message
 * built from the scope name as a method.
 */
namespace Ixriren.Framework.Diagnostics
{
    public class CallingFlowLogCategory : FlowLogCategory
    {
        private const string CALLING_FLOW_CATEGORY = "CallingFlow";

        public CallingFlowLogCategory()
            : base(CALLING_FLOW_CATEGORY, LogLevel.Verbose, LogLevel.Verbose)
        {
        }

        public override string Category
        {
            get { return CbpMessageIDConstants.TechnicalLogCategory; }
        }

        protected override string ScopeMessage
        {
            get { return CbpMessageIDConstants.GetMethod(ScopeName); }
        }
    }
}
