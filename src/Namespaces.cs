namespace Ixriren.Framework.Windows
{
    /// <summary>
    /// Holds the namespace that Windows-specific helpers are imported from.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Ixriren.Framework.Errors
{
    /// <summary>
    /// Holds the namespace that error helpers are imported from.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
