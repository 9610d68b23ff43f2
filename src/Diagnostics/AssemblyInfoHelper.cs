using System;
using System.Reflection;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Helper that wrapping Assembly informations.
    /// </summary>
    public class AssemblyInfoHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ixriren.Framework.Diagnostics.AssemblyInfoHelper"/> class.
        /// </summary>
        /// <param name="assembly">The assembly to serialize.</param>
        public AssemblyInfoHelper(Assembly assembly)
        {
            // Only a null assembly is rejected; dynamic assemblies are accepted and handled below.
            Check.CheckIsNotNull(assembly, () => Check.ThrowNull("assembly"));

            string codeBase = string.Empty;

            try
            {
                // CodeBase throws NotSupportedException for dynamic assemblies, which then keep an
                // empty CodeBase.
                codeBase = assembly.CodeBase;
            }
            catch (NotSupportedException)
            {
                // this exception means that we are dealing with a 'Dynamic Assembly'.
            }

            FullName = assembly.FullName;
            CodeBase = codeBase;
        }

        /// <summary>
        /// Gets or sets the full name of the assembly.
        /// </summary>
        /// <value>The full name of the assembly.</value>
        public string FullName { get; set; }
        /// <summary>
        /// Gets or sets the code base (i.e. where assembly is located).
        /// </summary>
        /// <value>The code base.</value>
        public string CodeBase { get; set; }
    }
}
