using System.Collections.Generic;

namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// Health of a feature and of its sub-features.
    /// </summary>
    public interface IFeatureHealth
    {
        string Name { get; }

        string Comment { get; }

        FeatureHealthStatus Status { get; }

        IEnumerable<IFeatureHealth> SubFeaturesHealth { get; }
    }
}
