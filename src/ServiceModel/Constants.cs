namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Définit les constantes du hub.
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// Context headers are named this prefix followed by the context type name, e.g.
        /// "X-Ixriren-" + Name.
        /// </summary>
        internal static readonly string IxrirenHttpHeaderPrefix = "X-Ixriren-";

        internal static readonly string BenchmarkHeader = "Benchmark";

        internal static readonly string ServiceModelNamespace = "Ixriren.Framework.ServiceModel";          
        private Constants()
        {
        }

        #region interne

        internal const string FAULT_NAMESPACE = "http://www.ixriren.example/fault";

        /// <summary>
        /// Must match the property key read when the operation is resolved for web requests.
        /// </summary>
        internal static readonly string HttpOperationNamePropertyName = "HttpOperationName";        
        #endregion

        #region Publiques

        /// <summary>
        /// Obtient l'espace de nom utilisé pour les fautes.
        /// </summary>
        public static string FaultNamespace
        {
            get { return FAULT_NAMESPACE; }
        }

        /// <summary>
        /// Retourne le nom du code de la fault interne.
        /// </summary>
        public static string InternalErrorFaultCode
        {
            get { return "InternalError"; }
        }
        
        #endregion

    }
}
