/*
 * Serializable WCF fault detail built from a CbpException. It copies the error id, cause, to-do,
 * message and source. When details are requested, it also builds a description that chains each
 * inner exception's message and ends with the full exception text, capped in length.
 */
using System;
using System.Runtime.Serialization;
using Ixriren.Framework.Diagnostics;

namespace Ixriren.Framework.ServiceModel
{
    [DataContract(Namespace = "http://schemas.vendor.example/fault")]
    public class CbpFaultDetail
    {
        /// <summary>
        /// The single-argument form always includes details.
        /// </summary>
        protected internal CbpFaultDetail(CbpException cbpException) : this(cbpException, true) { }
        internal const int MAX_DESCRIPTION_LENGTH = 6000;

        protected internal CbpFaultDetail(CbpException cbpException, bool includeDetails)
        {
            Check.CheckIsNotNull(cbpException, () => Check.ThrowNull("cbpException"));

            Id = cbpException.CbpErrorId;
            Cause = cbpException.Cause;
            ToDo = cbpException.ToDo;
            Message = cbpException.Message;
            SourceLocation = cbpException.Source;

            // Without details, Description stays null.
            if (includeDetails)
            {
                string theDescription = "Aggregated message : " + cbpException.Message;
                for (Exception innerException = cbpException.InnerException; innerException != null; innerException = innerException.InnerException)
                {
                    // Walks the whole inner-exception chain, outermost first, adding one segment
                    // for each level.
                    theDescription += "--> inner exception : " + innerException.Message;
                }
                theDescription += Environment.NewLine + "Details : " + cbpException;
                // For example, a 6500-character description keeps its first 6000 characters and
                // then gets the suffix, so the final text is longer than the cap. The complete
                // exception is written to the error trace so that nothing is lost.
                Description = theDescription.Substring(0, Math.Min(MAX_DESCRIPTION_LENGTH, theDescription.Length));
                if (theDescription.Length > MAX_DESCRIPTION_LENGTH)
                {
                    CbpTrace.TraceError(cbpException.ToString());
                    Description += "... [truncated, see traces for more details]";
                }
            }
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Cause { get; set; }

        [DataMember]
        public string ToDo { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string SourceLocation { get; set; }
    }
}
