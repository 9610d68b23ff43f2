namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Mode de diffusion d'un service.
    /// </summary>
    public enum ServiceHostingMode
    {
        /// <summary>
        /// Une seule instance, créée au premier accès.
        /// </summary>
        Singleton = 0,

        /// <summary>
        /// Une nouvelle instance à chaque accès.
        /// </summary>
        Instance = 1
    }
}
