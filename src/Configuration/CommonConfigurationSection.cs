using System.Configuration;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Type used when writting the Common Configuration Section
    /// </summary>
    [CommonConfiguration]
    public abstract class CommonConfigurationSection : ConfigurationSection
    {
    }
}
