/*
 * Carries one product's description as a data contract, with codes, version and hash as plain
 * strings, plus a list of error messages. The fixed contract namespace has to match on both ends
 * for serialized instances to be exchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Ixriren.Framework.Deployment {

    [DataContract( Namespace = "http://schemas.datacontract.org/2004/07/Ixriren.Erp.Services.LegacyHost.Kits" )]
    public class ProductDescription {
        [DataMember]
        public String ProductId { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String Distribution { get; set; }

        [DataMember]
        public String MsiId { get; set; }

        [DataMember]
        public String MsiFileName { get; set; }

        [DataMember]
        public long FileSize { get; set; }

        [DataMember]
        public String ProductCode { get; set; }

        [DataMember]
        public String UpgradeCode { get; set; }

        [DataMember]
        public String ProductVersion { get; set; }

        [DataMember]
        public String Hash { get; set; }

        /// <summary>
        /// DataContractSerializer does not run field initializers when it deserializes, so _errors
        /// can be null; the getter creates the collection on demand, and the serializer fills this
        /// get-only collection through the getter.
        /// </summary>
        [DataMember]
        public Collection<String> Errors {
            get {
                if(_errors == null) {
                    _errors = new Collection<String>();
                }
                return _errors;
            }
        }
        Collection<String> _errors = new Collection<String>();
    }
}
