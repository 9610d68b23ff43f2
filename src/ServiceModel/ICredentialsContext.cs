using System;
using System.Net;
using Ixriren.Framework.Services.Context;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Contexte d'authentification auprès du serveur. Clonable, il suit les tâches contextuelles.
    /// </summary>
    public interface ICredentialsContext : IContext, ICloneable
    {
        /// <summary>
        /// Identifiants explicites, ou null pour l'identité courante.
        /// </summary>
        NetworkCredential ClientCredential { get; }

        /// <summary>
        /// Mode d'authentification, ou null pour celui du binding.
        /// </summary>
        AuthenticationType? AuthenticationType { get; }

        /// <summary>
        /// Royaume (realm) de l'authentification Basic.
        /// </summary>
        string Realm { get; }
    }
}
