/*
 * Holds one kit as read from its definition: product identity, version, product and upgrade codes,
 * MSI file name, hash and size, and the kits it depends on. Setters are internal, so only this
 * assembly fills a kit in.
 */
using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Deployment {
    class Kit : IKit {
        public string ProductId { get; internal set; }

        public string DisplayName { get; internal set; }

        public Version ProductVersion { get; internal set; }

        public Guid ProductCode { get; internal set; }

        public Guid UpgradeCode { get; internal set; }

        public string Distribution { get; internal set; }

        public string MsiFileName { get; internal set; }

        public string MsiFileHash { get; internal set; }

        public long MsiFileSize { get; internal set; }

        /// <summary>
        /// Other kits that depend on this one, held through the IKit interface.
        /// </summary>
        public IEnumerable<IKit> DependentKits { get; internal set; }
    }
}
