namespace Ixriren.MsiInstaller.Model
{
    /// <summary>
    /// Describe a valid certificate.
    /// </summary>
    public class CertificateDescription
    {
        /// <summary>
        /// Gets or sets the common name of the valid certificate.
        /// </summary>
        /// <value>
        /// The common name of the valid certificate.
        /// </value>
        public string CommonName { get; set; }

        /// <summary>
        /// Gets or sets the organization of the valid certificate.
        /// </summary>
        /// <value>
        /// The organization of the valid certificate.
        /// </value>
        public string Organization { get; set; }

        /// <summary>
        /// Gets or sets the locality of the valid certificate.
        /// </summary>
        /// <value>
        /// The locality of the valid certificate.
        /// </value>
        public string Locality { get; set; }

        /// <summary>
        /// Gets or sets the state or province of the valid certificate.
        /// </summary>
        /// <value>
        /// The state or province of the valid certificate.
        /// </value>
        public string StateOrProvinceName { get; set; }

        /// <summary>
        /// Gets or sets the country of the valid certificate.
        /// </summary>
        /// <value>
        /// The country of the valid certificate.
        /// </value>
        public string CountryName { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            CertificateDescription objDescription = obj as CertificateDescription;
            // Each of the five fields is compared as an ordinal, case-sensitive string, and two
            // null fields count as equal.
            return objDescription != null &&
                    objDescription.CommonName == CommonName &&
                    objDescription.Organization == Organization &&
                    objDescription.Locality == Locality && 
                    objDescription.StateOrProvinceName == StateOrProvinceName &&
                    objDescription.CountryName == CountryName;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is consistent with Equals because it combines the same five fields; a
            // null field contributes zero.
            return (CommonName == null ? 0 : CommonName.GetHashCode())
                ^ (Organization == null ? 0 : Organization.GetHashCode())
                ^ (Locality == null ? 0 : Locality.GetHashCode())
                ^ (StateOrProvinceName == null ? 0 : StateOrProvinceName.GetHashCode())
                ^ (CountryName == null ? 0 : CountryName.GetHashCode());
        }
    }
}
