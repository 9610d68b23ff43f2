namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// How the health of sub-features is aggregated.
    /// </summary>
    public enum AggregationType
    {
        /// <summary>
        /// The aggregate fails as soon as one sub-feature fails.
        /// </summary>
        FailOnAny,

        /// <summary>
        /// The aggregate fails only when every sub-feature fails.
        /// </summary>
        FailOnAll
    }
}
