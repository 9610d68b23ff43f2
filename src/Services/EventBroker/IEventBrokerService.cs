using System;

namespace Ixriren.Framework.Services.EventBroker
{
    /// <summary>
    /// Courtier d'événements : publication et abonnement par type d'événement.
    /// </summary>
    public interface IEventBrokerService
    {
        IObservable<TEvent> GetEvent<TEvent>();

        void Publish<TEvent>(TEvent @event);
    }
}
