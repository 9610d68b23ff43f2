namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Service constants.
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// Define the path for log section
        /// </summary>
        public const string LogSectionPath = "ixriren.framework.services/log";

        /// <summary>
        /// Define the path for monitoring section
        /// </summary>
        public const string MonitoringSectionPath = "ixriren.framework.services/monitoring";

        /// <summary>
        /// Define the path for component recycling section
        /// </summary>
        public const string ComponentRecyclingSectionPath = "ixriren.framework.services/componentRecycling";

        /// <summary>
        /// Constructor.
        /// </summary>
        private Constants() { }
    }
}
