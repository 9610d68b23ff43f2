using System;

namespace Ixriren.Framework
{
    /// <summary>
    /// Marks an element as obsolete since the given date (informative only).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class ObsoleteSinceAttribute : Attribute
    {
        public ObsoleteSinceAttribute(int year, int month, int day, string message)
        {
            Since = new DateTime(year, month, day);
            Message = message;
        }

        /// <summary>
        /// Date since which the element is obsolete.
        /// </summary>
        public DateTime Since { get; private set; }

        /// <summary>
        /// What to use instead.
        /// </summary>
        public string Message { get; private set; }
    }
}
