namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Fabrique de l'extension d'un service extensible.
    /// </summary>
    /// <typeparam name="TExtension">Type de l'extension.</typeparam>
    public interface IApplicationServiceExtensionFactory<TExtension>
    {
        TExtension CreateExtension(IHub hub);
    }
}
