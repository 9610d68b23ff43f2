using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Classe d'adaptation au client WCF Natif
    /// </summary>
    /// <typeparam name="TChannel">Interface du service WCF lié au channel</typeparam>
    public class BasicClientBase<TChannel> : ClientBase<TChannel> where TChannel : class
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public BasicClientBase(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        { }

        /// <summary>
        /// Obtient l'instance du service.
        /// </summary>
        /// <value>Une instance du service.</value>
        public TChannel Instance
        {
            // Expose le channel protégé de ClientBase pour appeler directement le service.
            get
            {
                return base.Channel;
            }
        }
    }
}
