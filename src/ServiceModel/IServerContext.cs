using System;
using Ixriren.Framework.Services.Context;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Contexte du serveur contre lequel les chemins de service relatifs sont résolus.
    /// </summary>
    public interface IServerContext : IContext, ICloneable
    {
        /// <summary>
        /// Adresse du serveur (terminée par '/').
        /// </summary>
        Uri Location { get; }
    }
}
