namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Configure un hub (enregistrement de services).
    /// </summary>
    public interface IHubConfigurator
    {
        void Configure(IHub hub);
    }
}
