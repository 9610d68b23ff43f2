namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Contexte d'authentification auprès du proxy.
    /// </summary>
    public interface IProxyCredentialsContext : ICredentialsContext
    {
    }
}
