namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// Status of the health of a feature.
    /// </summary>
    public enum FeatureHealthStatus
    {
        /// <summary>
        /// The feature works.
        /// </summary>
        Success,

        /// <summary>
        /// The feature works with warnings.
        /// </summary>
        Warning,

        /// <summary>
        /// The feature fails.
        /// </summary>
        Failed,

        /// <summary>
        /// The feature is not used.
        /// </summary>
        Unused
    }
}
