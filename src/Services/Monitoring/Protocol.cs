namespace Ixriren.Framework.Services.Monitoring
{
    /// <summary>
    /// Protocol of the remote monitoring endpoint.
    /// </summary>
    public enum Protocol
    {
        /// <summary>
        /// net.tcp binding.
        /// </summary>
        NetTcp,

        /// <summary>
        /// Basic http binding.
        /// </summary>
        Http
    }
}
