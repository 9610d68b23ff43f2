using System;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// État du framework.
    /// </summary>
    public interface IFrameworkStatusService
    {
        /// <summary>
        /// Version du framework.
        /// </summary>
        Version FrameworkVersion { get; }
    }
}
