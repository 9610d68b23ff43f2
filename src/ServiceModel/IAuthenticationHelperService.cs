using System;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Exécute un appel WCF et le rejoue après une demande d'authentification du serveur ou du proxy.
    /// </summary>
    public interface IAuthenticationHelperService
    {
        T HandleAuthentication<T>(Func<T> wcfFunction);

        void HandleAuthentication(Action wcfAction);
    }
}
