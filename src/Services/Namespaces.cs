namespace Ixriren.Framework.Common.Helpers
{
    /// <summary>
    /// Holds the namespace that the services import common helpers from.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Ixriren.Framework.Services.Description
{
    /// <summary>
    /// Holds the namespace that service descriptions are imported from.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Ixriren.Framework.Services.Diagnostics
{
    /// <summary>
    /// Holds the namespace that service diagnostics are imported from.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
