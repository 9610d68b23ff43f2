/*
 * Fault detail for business exceptions: it adds the exception's member names to the base fault
 * fields and serializes them under the same contract namespace.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixriren.Framework.ServiceModel
{
    [ObsoleteSince(2014, 4, 3, "Does not derive from ExceptionDetail. MemberNames is specific.")]
    [DataContract(Namespace = "http://schemas.vendor.example/fault")]
    public class BusinessFaultDetail : CbpFaultDetail
    {
        protected internal BusinessFaultDetail(BusinessException businessException, bool includeDetails)
            : base(businessException, includeDetails)
        {
            Check.CheckIsNotNull(businessException, () => Check.ThrowNull("businessException"));
            // When the exception has no member names, MemberNames stays null instead of becoming
            // an empty array.
            if (businessException.MemberNames != null)
            {
                // Copied into an array, so later changes to the exception's sequence do not affect
                // the fault.
                MemberNames = businessException.MemberNames.ToArray();
            }
        }

        [DataMember]
        public IEnumerable<string> MemberNames { get; set; }
    }
}
