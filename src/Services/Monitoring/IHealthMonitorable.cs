namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// Element reporting its health.
    /// </summary>
    public interface IHealthMonitorable
    {
        IFeatureHealth Health { get; }
    }
}
