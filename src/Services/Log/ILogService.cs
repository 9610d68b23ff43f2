using Ixriren.Framework.Diagnostics;

namespace Ixriren.Framework.Services.Log
{
    /// <summary>
    /// Service de log : donne les sources de log configurées.
    /// </summary>
    public interface ILogService
    {
        /// <summary>
        /// Retourne la source de log du code donné ("root" est réservé).
        /// </summary>
        ILogSource GetLogSource(string code);
    }
}
