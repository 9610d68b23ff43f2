using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ixriren.Framework.Security
{
    /// <summary>
    /// Moves texts in and out of <see cref="SecureString"/>.
    /// </summary>
    public static class SecureStringExtension
    {
        /// <summary>
        /// Gives the text held by a secure string.
        /// </summary>
        public static string Export(this SecureString value)
        {
            Check.ArgumentNotNull(value, "value");
            var bstr = Marshal.SecureStringToBSTR(value);
            try
            {
                return Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(bstr);
            }
        }

        /// <summary>
        /// Appends a text to a secure string.
        /// </summary>
        public static void Import(this SecureString target, string value)
        {
            Check.ArgumentNotNull(target, "target");
            foreach (var c in value ?? string.Empty)
            {
                target.AppendChar(c);
            }
        }
    }
}
