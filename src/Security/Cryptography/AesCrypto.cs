/*
 * Encrypts and decrypts with AES through string, byte-array and stream entry points. The string
 * forms hash the text key to 32 bytes with SHA-256 and convert with UTF-8 and Base64. The byte
 * forms wrap MemoryStreams around the data, and only the stream forms do the work. The output is
 * always the 16 IV bytes followed by the ciphertext, so Decrypt takes the IV from the front and
 * needs no flag. Key bytes must be a size Aes accepts (16, 24 or 32). Otherwise Create rejects
 * them before anything is written to the output.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// AES encryption. The initialization vector is written before the encrypted data: a random
    /// one, or with invariant encryption one derived from the key, so that the same data and key
    /// always give the same result. Decryption reads it back, whichever was used.
    /// </summary>
    public static class AesCrypto
    {
        /// <summary>
        /// An AES block is 16 bytes, so the IV is 16 bytes whatever the key size.
        /// </summary>
        private const int IvLength = 16;

        public static string Encrypt(string data, string key, bool invariantEncryption)
        {
            Check.ArgumentNotNull(data, "data");
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data), KeyOf(key), invariantEncryption));
        }

        public static byte[] Encrypt(byte[] data, byte[] key, bool invariantEncryption)
        {
            Check.ArgumentNotNull(data, "data");
            using (var input = new MemoryStream(data))
            using (var output = new MemoryStream())
            {
                Encrypt(input, key, invariantEncryption, output);
                return output.ToArray();
            }
        }

        public static void Encrypt(Stream input, byte[] key, bool invariantEncryption, Stream output)
        {
            Check.ArgumentNotNull(input, "input");
            Check.ArgumentNotNull(output, "output");
            using (var aes = Create(key))
            {
                if (invariantEncryption)
                {
                    using (var sha = SHA256.Create())
                    {
                        // SHA-256 of the key gives 32 bytes and the first 16 become the IV. The
                        // same key therefore always gives the same IV, and the same data the same
                        // output.
                        aes.IV = sha.ComputeHash(key).Take(IvLength).ToArray();
                    }
                }
                else
                {
                    aes.GenerateIV();
                }

                // The IV is written before any ciphertext; Decrypt relies on this order.
                output.Write(aes.IV, 0, IvLength);
                using (var encryptor = aes.CreateEncryptor())
                {
                    // The CryptoStream is left undisposed so it does not close the caller's
                    // output. FlushFinalBlock is what writes the padded last block.
                    var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write);
                    input.CopyTo(crypto);
                    crypto.FlushFinalBlock();
                }
            }
        }

        public static string Decrypt(string data, string key)
        {
            Check.ArgumentNotNull(data, "data");
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(data), KeyOf(key)));
        }

        public static byte[] Decrypt(byte[] data, byte[] key)
        {
            Check.ArgumentNotNull(data, "data");
            using (var input = new MemoryStream(data))
            using (var output = new MemoryStream())
            {
                Decrypt(input, key, output);
                return output.ToArray();
            }
        }

        public static void Decrypt(Stream input, byte[] key, Stream output)
        {
            Check.ArgumentNotNull(input, "input");
            Check.ArgumentNotNull(output, "output");
            using (var aes = Create(key))
            {
                var iv = new byte[IvLength];
                // Input shorter than 16 bytes cannot hold the IV and throws
                // CryptographicException.
                if (input.Read(iv, 0, IvLength) != IvLength)
                {
                    throw new CryptographicException();
                }

                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    // Reading the CryptoStream to its end is what removes the padding from the
                    // last block.
                    new CryptoStream(input, decryptor, CryptoStreamMode.Read).CopyTo(output);
                }
            }
        }

        /// <summary>
        /// A text key is hashed into a 256 bits key.
        /// </summary>
        private static byte[] KeyOf(string key)
        {
            Check.ArgumentNotNull(key, "key");
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }

        private static Aes Create(byte[] key)
        {
            Check.ArgumentNotNull(key, "key");
            var aes = Aes.Create();
            // ValidKeySize takes bits, so a 32-byte key is checked as 256.
            if (!aes.ValidKeySize(key.Length * 8))
            {
                aes.Dispose();
                throw new CbpException(CbpExceptionID.InvalidAesKey, "AesCrypto");
            }

            aes.Key = key;
            return aes;
        }
    }
}
