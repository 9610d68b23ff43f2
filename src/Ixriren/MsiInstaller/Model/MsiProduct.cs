using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixriren.MsiInstaller.Model
{
    /// <summary>
    /// Représentation d'un produit MSI.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MsiProduct
    {
        /// <summary>
        /// The dictionary is always available and the property has no setter, so callers fill
        /// it in place rather than replacing it.
        /// </summary>
        private IDictionary<string, string> _parameters;

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public MsiProduct()
        {
            _parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Nom de fichier du package.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// Liste de paramètres.
        /// </summary>
        [DataMember]
        public IDictionary<string, string> Parameters { get { return _parameters ?? (_parameters = new Dictionary<string, string>()); } }
    }
}
