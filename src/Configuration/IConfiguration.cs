using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// A configuration read from a folder or an URL, to dispose when no longer used.
    /// </summary>
    public interface IConfiguration : IDisposable
    {
        Uri ConfigurationPath { get; }

        System.Configuration.Configuration Configuration { get; }

        IEnumerable<KeyValuePair<string, object>> ConfigurationMetadata { get; }
    }
}
