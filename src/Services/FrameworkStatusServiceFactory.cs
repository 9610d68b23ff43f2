using Ixriren.Framework.Diagnostics;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// A <see cref="IServiceFactory{IFrameworkStatusService}"/> for component <see cref="FrameworkStatusService"/> accessible in configuration file
    /// </summary>
    [ServiceFactory(typeof(IFrameworkStatusService))]
    public class FrameworkStatusServiceFactory : BaseServiceFactory<IFrameworkStatusService>
    {
        /// <summary>
        /// Binds the factory to the concrete internal FrameworkStatusService type.
        /// </summary>
        public FrameworkStatusServiceFactory()
            : base(typeof(FrameworkStatusService))
        { }
    }
}
