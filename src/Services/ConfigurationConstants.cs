namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Base path sections of hub configuration.
    /// </summary>
    public static class ConfigurationConstants
    {
        /// <summary>
        /// HUB section path
        /// </summary>
        public static readonly string Hub = "ixriren.framework.services/hub";

        /// <summary>
        /// Log section path
        /// </summary>
        public static readonly string Log = "ixriren.framework.services/log";
    }
}
