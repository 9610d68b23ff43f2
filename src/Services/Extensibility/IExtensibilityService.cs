using System.Collections.Generic;

namespace Ixriren.Framework.Services.Extensibility
{
    /// <summary>
    /// Trouve les extensions de l'application.
    /// </summary>
    public interface IExtensibilityService
    {
        IEnumerable<T> GetExtensions<T>();
    }
}
