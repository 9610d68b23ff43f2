namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Service applicatif démarré et arrêté par son hub.
    /// </summary>
    public interface IBasicApplicationService
    {
        /// <summary>
        /// Démarre le service dans le hub donné.
        /// </summary>
        void Start(IHub hub);

        /// <summary>
        /// Prévient le service de l'arrêt prochain du hub.
        /// </summary>
        void Stopping(IHub hub);

        /// <summary>
        /// Arrête le service.
        /// </summary>
        void Stop(IHub hub);

        /// <summary>
        /// Indique si le service est démarré.
        /// </summary>
        bool IsStarted { get; }
    }
}
