namespace Ixriren.Framework.Services.Context
{
    /// <summary>
    /// Marque un contexte géré par le service de contextes. Seuls les contextes
    /// <see cref="System.ICloneable"/> suivent les tâches contextuelles.
    /// </summary>
    public interface IContext
    {
    }
}
