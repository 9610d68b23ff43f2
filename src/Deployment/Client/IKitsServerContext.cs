using System;
using Ixriren.Framework.Services.Context;

namespace Ixriren.Framework.Deployment.Client
{
    /// <summary>
    /// Locates the kits services on the server when they are not at its root
    /// </summary>
    public interface IKitsServerContext : IContext, ICloneable
    {
        /// <summary>
        /// Gets the location of the services relative to the server, ending with '/' (for example "kits/")
        /// </summary>
        Uri RelativeLocation { get; }
    }
}
