using System.Net;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Demande de nouveaux identifiants (par exemple à l'utilisateur).
    /// </summary>
    public interface ICredentialsHandler
    {
        bool UpdateCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential);

        bool UpdateProxyCredentials(string resource, NetworkCredential currentCredential, out NetworkCredential newCredential);
    }
}
