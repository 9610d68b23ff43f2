/*
 * Round-trips each cryptography helper: RSA encryption and signing with named key containers,
 * RsaHelper with binary, parameter and XML keys, AES over strings, bytes and streams, keyed MD5
 * signing, signed XML documents, and secured command-line arguments. Tests that create named
 * containers delete them in finally so no key outlives the test. The secured-arguments test starts
 * a separate process through Child to show that another process can expand them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Ixriren.Framework.Security.Cryptography;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class CryptographyTests
    {
        [Fact]
        public void RsaCryptoEncryptsWithANamedKeyContainer()
        {
            var id = Guid.NewGuid().ToString("N");
            // A fresh Guid names the container, so a run never reuses an earlier key.
            RsaCrypto.GenerateKey(id, 1024);
            try
            {
                Assert.Equal("secret", RsaCrypto.DecryptString(id, RsaCrypto.EncryptString(id, "secret")));
                // The exported public key is used without the container, and the same false flag
                // is passed to both EncryptStringWithPublicKey and DecryptString.
                var cipher = RsaCrypto.EncryptStringWithPublicKey(RsaCrypto.ExportPublicKey(id), "public", false);
                Assert.Equal("public", RsaCrypto.DecryptString(id, cipher, false));
                // Generating into a container that already exists fails instead of replacing the
                // key.
                Assert.Equal("CBP50105", Assert.Throws<CbpException>(() => RsaCrypto.GenerateKey(id, 1024)).CbpErrorId);
            }
            finally
            {
                RsaCrypto.DeleteKey(id);
            }

            // After DeleteKey the container is gone, so exporting fails. An empty container name
            // is rejected with its own id.
            Assert.ThrowsAny<CryptographicException>(() => RsaCrypto.ExportPublicKey(id));
            Assert.Equal("CBP50102", Assert.Throws<CbpException>(() => RsaCrypto.GenerateKey("")).CbpErrorId);
        }

        [Fact]
        public void RsaSignatureSignsAndVerifiesWithANamedKeyContainer()
        {
            var id = Guid.NewGuid().ToString("N");
            RsaSignature.GenerateKey(id, 1024, false);
            try
            {
                var signature = RsaSignature.SignString(id, "data", new SHA1CryptoServiceProvider(), true, false);
                Assert.True(RsaSignature.VerifyString(id, "data", signature, new SHA1CryptoServiceProvider(), true, false));
                var publicKey = RsaSignature.ExportPublicKey(id, false);
                Assert.True(RsaSignature.VerifyStringWithPublicKey(publicKey, "data", signature, new SHA1CryptoServiceProvider()));
                // Changing one character of the data makes verification fail.
                Assert.False(RsaSignature.VerifyStringWithPublicKey(publicKey, "date", signature, new SHA1CryptoServiceProvider()));
            }
            finally
            {
                RsaSignature.DeleteKey(id, false);
            }
        }

        [Fact]
        public void RsaHelperWorksWithEachKeyForm()
        {
            var data = Encoding.UTF8.GetBytes("message");
            // For each key form, data encrypted with the public key decrypts with the private key,
            // with the same flag passed to Encrypt and Decrypt.
            var binary = RsaKeyProvider.CreateTemporaryBinaryKey();
            Assert.Equal(data, RsaHelper.Decrypt(RsaHelper.Encrypt(data, binary.PublicKey, true), binary.PrivateKey, true));
            Assert.True(RsaHelper.Verify<SHA256CryptoServiceProvider>(data, RsaHelper.Sign<SHA256CryptoServiceProvider>(data, binary.PrivateKey), binary.PublicKey));

            var parameters = RsaKeyProvider.CreateTemporaryKey();
            Assert.Equal(data, RsaHelper.Decrypt(RsaHelper.Encrypt(data, parameters.PublicKey, false), parameters.PrivateKey, false));
            Assert.True(RsaHelper.Verify<SHA1CryptoServiceProvider>(data, RsaHelper.Sign<SHA1CryptoServiceProvider>(data, parameters.PrivateKey), parameters.PublicKey));

            var xml = RsaKeyProvider.CreateTemporaryXmlKey();
            var signature = RsaHelper.Sign<SHA1CryptoServiceProvider>(data, xml.PrivateKey);
            Assert.Equal(data, RsaHelper.Decrypt(RsaHelper.Encrypt(data, xml.PublicKey, true), xml.PrivateKey, true));
            // Reversing the data makes the signature fail to verify.
            Assert.False(RsaHelper.Verify<SHA1CryptoServiceProvider>(data.Reverse().ToArray(), signature, xml.PublicKey));
        }

        [Fact]
        public void RsaKeyProviderKeepsKeysInMachineContainers()
        {
            var container = "test-" + Guid.NewGuid().ToString("N");
            // GetBinaryKey opens the container or creates it. The second call returns the same
            // public key, and keys read from the same container in parameter or XML form work with
            // the binary one.
            var key = RsaKeyProvider.GetBinaryKey(container);
            try
            {
                Assert.Equal(key.PublicKey, RsaKeyProvider.GetBinaryKey(container).PublicKey);
                var data = Encoding.UTF8.GetBytes("data");
                Assert.Equal(data, RsaHelper.Decrypt(RsaHelper.Encrypt(data, RsaKeyProvider.GetKey(container).PublicKey, true), key.PrivateKey, true));
                Assert.Equal(data, RsaHelper.Decrypt(RsaHelper.Encrypt(data, key.PublicKey, true), RsaKeyProvider.GetXmlKey(container).PrivateKey, true));
            }
            finally
            {
                RsaKeyProvider.DeleteKey(container);
            }

            // After the delete, the next GetBinaryKey creates a new key with a different public
            // key, and that key is then deleted too.
            Assert.NotEqual(key.PublicKey, RsaKeyProvider.GetBinaryKey(container).PublicKey);
            RsaKeyProvider.DeleteKey(container);
        }

        [Fact]
        public void AesRoundTripsStringsBytesAndStreams()
        {
            Assert.Equal("texte é", "texte é".AesEncrypt("key").AesDecrypt("key"));
            // Encrypting the same text twice gives different results by default; with the true
            // flag the output is the same each time.
            Assert.NotEqual("same".AesEncrypt("key"), "same".AesEncrypt("key"));
            Assert.Equal("same".AesEncrypt("key", true), "same".AesEncrypt("key", true));

            // The byte and stream overloads use a 16-byte key, and the 1000-byte input spans many
            // 16-byte AES blocks.
            var key = Enumerable.Range(0, 16).Select(i => (byte)i).ToArray();
            var data = Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray();
            Assert.Equal(data, data.AesEncrypt(key).AesDecrypt(key));

            using (var encrypted = new MemoryStream())
            using (var decrypted = new MemoryStream())
            {
                new MemoryStream(data).AesEncrypt(key, true, encrypted);
                // Writing leaves the stream at its end, so it is rewound before decrypting.
                encrypted.Position = 0;
                encrypted.AesDecrypt(key, decrypted);
                Assert.Equal(data, decrypted.ToArray());
            }

            // A 5-byte key is rejected with an id, and decrypting with the wrong key throws a
            // CryptographicException.
            Assert.Equal("CBP50117", Assert.Throws<CbpException>(() => data.AesEncrypt(new byte[5])).CbpErrorId);
            Assert.ThrowsAny<CryptographicException>(() => "same".AesEncrypt("key", true).AesDecrypt("other key"));
        }

        /// <summary>
        /// Returns at most 5 bytes per Read, so hashing has to keep reading until the stream ends
        /// rather than count on one full read.
        /// </summary>
        private class ShortReads : MemoryStream
        {
            public ShortReads(byte[] data) : base(data)
            {
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return base.Read(buffer, offset, Math.Min(count, 5));
            }
        }

        [Fact]
        public void SecretMD5SignsAndChecksMessages()
        {
            var secret = Encoding.UTF8.GetBytes("secret key");
            var message = Encoding.UTF8.GetBytes("a message long enough to hold the key");
            var signed = SecretMD5.Sign(message, secret);
            Assert.Equal(message, SecretMD5.Unsign(signed, secret));

            // Flipping one bit at byte 20 makes Unsign reject the message.
            signed[20] ^= 1;
            Assert.Equal("CBP50118", Assert.Throws<CbpException>(() => SecretMD5.Unsign(signed, secret)).CbpErrorId);

            // Hashing a stream read 5 bytes at a time must give the same result as hashing the
            // same bytes as an array, for both the long message and a 5-byte one.
            foreach (var data in new[] { message, Encoding.UTF8.GetBytes("short") })
                Assert.Equal(SecretMD5.ComputeHash(data, secret), SecretMD5.ComputeHash(new ShortReads(data), secret));
        }

        [Fact]
        public void SignedXmlV2SignsAndVerifiesDocuments()
        {
            var key = Encoding.UTF8.GetBytes("xml key");
            var document = new XmlDocument();
            document.LoadXml("<root a='1'><child>text</child></root>");
            // Sign returns the same document it signed, and only the signing key verifies it.
            Assert.False(document.IsSigned(key));
            Assert.Same(document, document.Sign(key));
            Assert.True(document.IsSigned(key));
            Assert.False(document.IsSigned(Encoding.UTF8.GetBytes("other key")));

            var file = Path.GetTempFileName();
            var signedFile = file + ".signed";
            try
            {
                document.Save(file);
                CbpSignedXml.Sign(file, signedFile, key);
                Assert.True(CbpSignedXml.IsSigned(signedFile, key));
                // Changing the text content of the signed file breaks verification.
                File.WriteAllText(signedFile, File.ReadAllText(signedFile).Replace("text", "texte"));
                Assert.False(CbpSignedXml.IsSigned(signedFile, key));
            }
            finally
            {
                File.Delete(file);
                File.Delete(signedFile);
            }
        }

        [Fact]
        public void SecuredCommandLineIsExpandedByAnotherProcess()
        {
            // The arguments include a space, a quote, a trailing backslash and an empty string,
            // none of which survive Child's unquoted join as they are; secured, they travel as one
            // argument.
            var secured = SecuredCommandLine.SecureArguments(new[] { "/NAME:a b", "quote\"d\\", "" });
            Assert.True(SecuredCommandLine.IsSecuredArgument(secured));

            var output = Child.Run("first", secured, "last");
            // The assertion expects the child to print one argument per line. The final newline
            // leaves an empty last item, which the Reverse, Skip(1), Reverse chain drops, and the
            // secured argument expands in place between first and last.
            Assert.Equal(new[] { "first", "/NAME:a b", "quote\"d\\", "", "last" }, output.Split('\n').Select(l => l.TrimEnd('\r')).Reverse().Skip(1).Reverse());
        }

        [Theory]
        [InlineData("\"a\"   ", new[] { "a" })]
        [InlineData("\"a\"x \"b\"", new[] { "a", "b" })]
        public void SecuredArgumentsSplitMalformedTextWithoutFailing(string text, string[] expected)
        {
            // Builds a secured argument by hand from UTF-16 text so that UnsecureArguments
            // receives malformed input. Trailing spaces are ignored, and text right after a
            // closing quote, like x, is dropped without an exception.
            var secured = "/SECURED=" + Convert.ToBase64String(VolatileKeyCrypto.Crypt(Encoding.Unicode.GetBytes(text)));
            Assert.Equal(expected, SecuredCommandLine.UnsecureArguments(secured));
        }
    }
}
