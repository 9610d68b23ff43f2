using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Deployment {
    /// <summary>
    /// A published kit: its product, its installer package and the kits it depends on.
    /// </summary>
    public interface IKit {
        string ProductId { get; }

        string DisplayName { get; }

        Version ProductVersion { get; }

        Guid ProductCode { get; }

        Guid UpgradeCode { get; }

        string Distribution { get; }

        string MsiFileName { get; }

        string MsiFileHash { get; }

        long MsiFileSize { get; }

        IEnumerable<IKit> DependentKits { get; }
    }
}
