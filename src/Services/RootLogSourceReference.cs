namespace Ixriren.Framework.Services
{
    using Ixriren.Framework.Diagnostics;

    /// <summary>
    /// Provide the <c>Source</c> reference of the <see cref="ILog"/> form.
    /// </summary>
    public class RootLogSourceReference : LogSourceReference
    {
        /// <summary>
        /// The root log source.
        /// </summary>
        private const string ROOT_SOURCE = "root";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RootLogSourceReference"/> class.
        /// </summary>
        private RootLogSourceReference()
            : base(ROOT_SOURCE)
        {
        }

        /// <summary>
        /// Gets the services log source reference singleton instance.
        /// </summary>
        public static RootLogSourceReference Instance
        {
            get
            {
                // Shared instance from the singleton helper; the constructor is private so this is
                // the only way to obtain one.
                return Singleton<RootLogSourceReference, SingletonFactory>.Instance;
            }
        }

        /// <summary>
        /// Gets the log source identifier.
        /// </summary>
        public override string Source
        {
            // The reported source comes from the message constants, not from the "root" value
            // passed to the base constructor.
            get { return ServicesMessageConstants.RootLogSource; }
        }
    }
}
