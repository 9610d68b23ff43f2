using System;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Attach on class that handle Common Configuration
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommonConfigurationAttribute : Attribute
    {

    }
}
