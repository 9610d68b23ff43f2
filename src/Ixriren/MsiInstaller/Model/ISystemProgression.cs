namespace Ixriren.MsiInstaller.Model
{
    /// <summary>
    /// Évènements système envoyés par le service Installeur MSI (Hub « System »).
    /// </summary>
    public interface ISystemProgression
    {
        /// <summary>
        /// Le service s'arrête.
        /// </summary>
        void Shutdown();
    }
}
