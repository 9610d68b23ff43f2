using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Fournit et met en cache les canaux clients WCF selon les contextes serveur et d'authentification.
    /// </summary>
    public interface IChannelProviderService
    {
        TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath) where TChannel : class where TClientChannel : ClientBase<TChannel>;

        TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath, string cacheCategory) where TChannel : class where TClientChannel : ClientBase<TChannel>;

        TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath, Action<Binding> bindingInitialization) where TChannel : class where TClientChannel : ClientBase<TChannel>;

        TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath, string cacheCategory, Action<Binding> bindingInitialization) where TChannel : class where TClientChannel : ClientBase<TChannel>;

        /// <summary>
        /// Abandonne le canal mis en cache pour ce chemin et cette catégorie.
        /// </summary>
        void ReleaseChannel(Uri servicePath, string cacheCategory);
    }
}
