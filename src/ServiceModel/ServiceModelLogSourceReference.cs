namespace Ixriren.Framework.ServiceModel
{
    using Ixriren.Framework.Diagnostics;

    /// <summary>
    /// ServiceModel log source reference for use by LogHelper when outputting messages to the system trace log.
    /// </summary>
    public class ServiceModelLogSourceReference : LogSourceReference
    {
        private const string SERVICEMODEL_SOURCE = "Ixriren.Framework.ServiceModel";

        /// <summary>
        /// This constructor is private, so the only instance is the one from Instance.
        /// </summary>
        private ServiceModelLogSourceReference()
            : base(SERVICEMODEL_SOURCE)
        {
        }

        public static ServiceModelLogSourceReference Instance
        {
            get
            {
                // Every caller shares one instance created by the singleton factory.
                return Singleton<ServiceModelLogSourceReference, SingletonFactory>.Instance;
            }
        }

        /// <summary>
        /// The reported source is the localized resource text, not the fixed name that is passed to
        /// the base class.
        /// </summary>
        public override string Source
        {
            get
            {
                return ServiceModelMessageConstants.ServiceModelLogSource;
            }
        }
    }
}
