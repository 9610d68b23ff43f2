using System.Security.Cryptography;
using System.Text;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// Encrypts data with a key that never leaves the machine: what a process of a user encrypts,
    /// another process of the same user on the same machine decrypts (Windows data protection).
    /// </summary>
    public static class VolatileKeyCrypto
    {
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes(typeof(VolatileKeyCrypto).FullName);

        public static byte[] Crypt(byte[] data)
        {
            Check.ArgumentNotNull(data, "data");
            return ProtectedData.Protect(data, Entropy, DataProtectionScope.CurrentUser);
        }

        public static byte[] Decrypt(byte[] data)
        {
            Check.ArgumentNotNull(data, "data");
            return ProtectedData.Unprotect(data, Entropy, DataProtectionScope.CurrentUser);
        }
    }
}
