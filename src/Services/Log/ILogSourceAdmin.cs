using System.Diagnostics;

namespace Ixriren.Framework.Services.Log
{
    /// <summary>
    /// Administration d'une source de log : activation, niveau et listeners.
    /// </summary>
    public interface ILogSourceAdmin
    {
        bool Enabled { get; set; }

        void SetTraceLevel(TraceLevel level);

        void AddListener(TraceListener listener);

        void RemoveListener(TraceListener listener);
    }
}
