/*
 * Registers AuthenticationHelperService as the singleton implementation behind
 * IAuthenticationHelperService through the shared base factory.
 */
using Ixriren.Framework.Services;

namespace Ixriren.Framework.ServiceModel
{
    [ServiceHosting(ServiceHostingMode.Singleton)]
    [ServiceFactory(typeof(IAuthenticationHelperService))]
    public class AuthenticationHelperServiceFactory : BaseServiceFactory<IAuthenticationHelperService>
    {
        public AuthenticationHelperServiceFactory() : base(typeof(AuthenticationHelperService)) { }
    }
}
