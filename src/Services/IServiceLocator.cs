namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Trouve un service qui n'a pas été enregistré dans le hub.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Retourne le service du nom donné, ou null.
        /// </summary>
        object GetService(string serviceName);
    }
}
