/*
 * Marks a class so that it and every class deriving from it is exported to MEF under the
 * LogSourceReference contract.
 */
using System;
using System.ComponentModel.Composition;

namespace Ixriren.Framework.Diagnostics
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LogSourceReferenceAttribute : InheritedExportAttribute
    {
        public LogSourceReferenceAttribute()
            : base(typeof(LogSourceReference))
        {
        }
    }
}
