using System;

namespace Ixriren.Framework.Console
{
    /// <summary>
    /// Attribut de marquage de propriété en tant qu'option de ligne de commande.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class CommandLineEnumOptionAttribute : CommandLineOptionAttribute
    {
        /// <summary>
        /// Enum values parse case-sensitively unless ParseCaseSensitive is set to false.
        /// </summary>
        private bool _parseCaseSensitive;

        public CommandLineEnumOptionAttribute(string name)
            : base(name)
        {
            _parseCaseSensitive = true;
        }

        public bool ParseCaseSensitive
        {
            set { _parseCaseSensitive = value; }
            get { return _parseCaseSensitive; }
        }
    }
}
