using System;
using System.Security.Cryptography;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// Classe helper pour RSA.
    /// </summary>
    public static class RsaHelper
    {
        /// <summary>
        /// Définit l'OID pour SHA256
        /// </summary>
        private const string SHA256_OID = "2.16.840.1.101.3.4.2.1";

        /// <summary>
        /// Déchiffre un message binaire avec une clef de chiffrement RSA.
        /// </summary>
        /// <param name="buffer">Message chiffré en octets bruts</param>
        /// <param name="privateKey">Clef RSA privée (éventuellement accessible tel qu'exporté à partir de la classe RSACryptoServiceProvider)</param>
        /// <param name="useOaep">Utiliser le mécanisme de padding Optimal Asymmetric Encryption Padding</param>
        /// <returns>Un tableau d'octets contenant le contenu du buffer une fois déchiffré</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oaep", Justification = "OAEP est un acronyme pour un type de padding, et Oaep correspond donc à la bonne notation")]
        public static byte[] Decrypt(byte[] buffer, byte[] privateKey, Boolean useOaep)
        {
            // The default constructor gives a temporary provider whose generated key is replaced
            // by the imported one.
            using (var csp = new RSACryptoServiceProvider())
            {
                // The blob must contain the private part, for example ExportCspBlob(true). A
                // public-only blob cannot decrypt.
                csp.ImportCspBlob(privateKey);
                // useOaep must match the value used to encrypt. true selects OAEP, false PKCS#1
                // v1.5. A mismatch throws CryptographicException.
                return csp.Decrypt(buffer, useOaep);
            }
        }

        /// <summary>
        /// Déchiffre un message binaire avec une clef de chiffrement RSA.
        /// </summary>
        /// <param name="buffer">Message chiffré en octets bruts</param>
        /// <param name="privateKey">Clef RSA privée, telle que formée par la classe RSAParameters</param>
        /// <param name="useOaep">Utiliser le mécanisme de padding Optimal Asymmetric Encryption Padding</param>
        /// <returns>Un tableau d'octets contenant le contenu du buffer une fois déchiffré</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oaep", Justification = "OAEP est un acronyme pour un type de padding, et Oaep correspond donc à la bonne notation")]
        public static byte[] Decrypt(byte[] buffer, RSAParameters privateKey, Boolean useOaep)
        {
            // The provider is temporary. Only the imported parameters are used.
            using (var csp = new RSACryptoServiceProvider())
            {
                // The parameters must include the private fields (D, P, Q and so on), as returned
                // by ExportParameters(true).
                csp.ImportParameters(privateKey);
                // useOaep must match the encrypting side.
                return csp.Decrypt(buffer, useOaep);
            }
        }

        /// <summary>
        /// Chiffre un message binaire à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <param name="buffer">Message à chiffrer en octets bruts</param>
        /// <param name="publicKey">Clef publique du destinataire, telle qu'exportée à partir de la classe RSACryptoServiceProvider</param>
        /// <param name="useOaep">Utiliser le mécanisme de padding Optimal Asymmetric Encryption Padding</param>
        /// <returns>Un tableau d'octets contenant le message chiffré</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oaep", Justification = "OAEP est un acronyme pour un type de padding, et Oaep correspond donc à la bonne notation")]
        public static byte[] Encrypt(byte[] buffer, byte[] publicKey, Boolean useOaep)
        {
            // The provider is temporary. Only the imported public key is used.
            using (var csp = new RSACryptoServiceProvider())
            {
                // A public-only blob is enough. A private blob also works, since it contains the
                // public part.
                csp.ImportCspBlob(publicKey);
                // The maximum input depends on the padding. With PKCS#1 v1.5 it is the modulus
                // bytes minus 11. With OAEP and SHA-1 it is the modulus bytes minus 42, for
                // example 128 - 42 = 86 bytes for a 1024-bit key.
                return csp.Encrypt(buffer, useOaep);
            }
        }

        /// <summary>
        /// Chiffre un message binaire à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <param name="buffer">Message à chiffrer en octets bruts</param>
        /// <param name="publicKey">Clef publique du destinataire, telle que formée par la classe RSAParameters</param>
        /// <param name="useOaep">Utiliser le mécanisme de padding Optimal Asymmetric Encryption Padding</param>
        /// <returns>Un tableau d'octets contenant le message chiffré</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oaep", Justification = "OAEP est un acronyme pour un type de padding, et Oaep correspond donc à la bonne notation")]
        public static byte[] Encrypt(byte[] buffer, RSAParameters publicKey, Boolean useOaep)
        {
            // The provider is temporary. Only the imported parameters are used.
            using (var csp = new RSACryptoServiceProvider())
            {
                // Modulus and Exponent are sufficient here.
                csp.ImportParameters(publicKey);
                // The decrypting side must use the same useOaep value.
                return csp.Encrypt(buffer, useOaep);
            }
        }

        /// <summary>
        /// Signe un message à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <typeparam name="THashProvider">Hashage du message à signer</typeparam>
        /// <param name="buffer">Message à signer en octets bruts</param>
        /// <param name="privateKey">Clef RSA à utiliser pour réaliser la signature, telle qu'exportée à partir de la classe RSACryptoServiceProvider</param>
        /// <returns>Un tableau d'octets contenant la signature du message</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
        public static byte[] Sign<THashProvider>(byte[] buffer, byte[] privateKey)
            where THashProvider : HashAlgorithm, new()
        {
            // The provider is temporary. The imported blob must contain the private key to sign.
            using (var csp = new RSACryptoServiceProvider())
            {
                csp.ImportCspBlob(privateKey);
                // Hashing and the choice of signing call are handled by the private Sign overload.
                return Sign<THashProvider>(buffer, csp);
            }
        }

        /// <summary>
        /// Signe un message à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <typeparam name="THashProvider">Hashage du message à signer</typeparam>
        /// <param name="buffer">Message à signer en octets bruts</param>
        /// <param name="privateKey">Clef RSA à utiliser pour réaliser la signature, telle que formée par la classe RSAParameters</param>
        /// <returns>Un tableau d'octets contenant la signature du message</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
        public static byte[] Sign<THashProvider>(byte[] buffer, RSAParameters privateKey)
            where THashProvider : HashAlgorithm, new()
        {
            // The provider is temporary. The parameters must include the private fields.
            using (var csp = new RSACryptoServiceProvider())
            {
                csp.ImportParameters(privateKey);
                // Hashing and the choice of signing call are handled by the private Sign overload.
                return Sign<THashProvider>(buffer, csp);
            }
        }

        /// <summary>
        /// Vérifie la signature d'un message à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <typeparam name="THashProvider">Hashage du message signé</typeparam>
        /// <param name="buffer">Message signé en octets bruts</param>
        /// <param name="signature">Signature du message à l'aide de la clef de chiffrement asymétrique</param>
        /// <param name="publicKey">Clef RSA à utiliser pour réaliser la vérification, telle qu'exportée à partir de la classe RSACryptoServiceProvider</param>
        /// <returns>true si la signature est correcte</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
        public static Boolean Verify<THashProvider>(byte[] buffer, byte[] signature, byte[] publicKey)
            where THashProvider : HashAlgorithm, new()
        {
            // A public blob is enough to verify.
            using (var csp = new RSACryptoServiceProvider())
            {
                // The key must be the public half of the one used by Sign.
                csp.ImportCspBlob(publicKey);
                // THashProvider must be the same hash type used to sign. Otherwise the result is
                // false rather than an exception.
                using (var provider = new THashProvider())
                    return csp.VerifyData(buffer, provider, signature);
            }
        }

        /// <summary>
        /// Vérifie la signature d'un message à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <typeparam name="THashProvider">Hashage du message signé</typeparam>
        /// <param name="buffer">Message signé en octets bruts</param>
        /// <param name="signature">Signature du message à l'aide de la clef de chiffrement asymétrique</param>
        /// <param name="publicKey">Clef RSA à utiliser pour réaliser la vérification, telle que formée par la classe RSAParameters</param>
        /// <returns>true si la signature est correcte</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
        public static Boolean Verify<THashProvider>(byte[] buffer, byte[] signature, RSAParameters publicKey)
            where THashProvider : HashAlgorithm, new()
        {
            // Modulus and Exponent are enough to verify.
            using (var csp = new RSACryptoServiceProvider())
            {
                // The parameters must describe the public half of the signing key.
                csp.ImportParameters(publicKey);
                using (var provider = new THashProvider())
                    return csp.VerifyData(buffer, provider, signature);
            }
        }

        /// <summary>
        /// This overload is shared by all public Sign overloads. The caller owns and disposes the
        /// provider.
        /// </summary>
        private static byte[] Sign<THashProvider>(byte[] buffer, RSACryptoServiceProvider provider)
            where THashProvider : HashAlgorithm, new()
        {
            // One hash instance is created per call and disposed with it.
            using (var hash = new THashProvider())
            {
                if (hash is SHA256CryptoServiceProvider)
                {
                    //Le framework ne supporte pas directement l'algorithme SHA256 sur 2000 et Xp pour le padding PKCS#1.
                    //Nécessité de générer manuellement le hash puis de passer l'OID de l'algorithme au service crypto.
                    byte[] hashValue = hash.ComputeHash(buffer);
                    // The OID tells the CSP which DigestInfo to wrap around the 32-byte SHA-256
                    // value before padding.
                    return provider.SignHash(hashValue, SHA256_OID);
                }
                else
                {
                    // For other hash types, SignData hashes the buffer and selects the algorithm
                    // from the hash object.
                    return provider.SignData(buffer, hash);
                }
            }
        }

        /// <summary>
        /// Déchiffre un message binaire avec une clef de chiffrement RSA.
        /// </summary>
        /// <param name="buffer">Message chiffré en octets bruts</param>
        /// <param name="privateKey">Clef RSA privée, encodée en chaine de caractère</param>
        /// <param name="useOaep">Utiliser le mécanisme de padding Optimal Asymmetric Encryption Padding</param>
        /// <returns>Un tableau d'octets contenant le contenu du buffer une fois déchiffré</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oaep", Justification = "OAEP est un acronyme pour un type de padding, et Oaep correspond donc à la bonne notation")]
        public static byte[] Decrypt(byte[] buffer, string privateKey, Boolean useOaep)
        {
            // The provider is temporary. The XML must include the private elements, as produced by
            // ToXmlString(true).
            using (var csp = new RSACryptoServiceProvider())
            {
                // Malformed XML or a public-only key throws here or in Decrypt.
                csp.FromXmlString(privateKey);
                // useOaep must match the encrypting side.
                return csp.Decrypt(buffer, useOaep);
            }
        }

        /// <summary>
        /// Chiffre un message binaire à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <param name="buffer">Message à chiffrer en octets bruts</param>
        /// <param name="publicKey">Clef publique du destinataire, encodée en chaine de caractères</param>
        /// <param name="useOaep">Utiliser le mécanisme de padding Optimal Asymmetric Encryption Padding</param>
        /// <returns>Un tableau d'octets contenant le message chiffré</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oaep", Justification = "OAEP est un acronyme pour un type de padding, et Oaep correspond donc à la bonne notation")]
        public static byte[] Encrypt(byte[] buffer, string publicKey, Boolean useOaep)
        {
            // The provider is temporary. Public XML from ToXmlString(false) is enough.
            using (var csp = new RSACryptoServiceProvider())
            {
                // Only the public elements are required.
                csp.FromXmlString(publicKey);
                // The decrypting side must use the same useOaep value.
                return csp.Encrypt(buffer, useOaep);
            }
        }

        /// <summary>
        /// Signe un message à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <typeparam name="THashProvider">Hashage du message à signer</typeparam>
        /// <param name="buffer">Message à signer en octets bruts</param>
        /// <param name="privateKey">Clef RSA à utiliser pour réaliser la signature, encodée en chaine de caractère</param>
        /// <returns>Un tableau d'octets contenant la signature du message</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
        public static byte[] Sign<THashProvider>(byte[] buffer, string privateKey)
            where THashProvider : HashAlgorithm, new()
        {
            // The provider is temporary. The XML must include the private elements.
            using (var csp = new RSACryptoServiceProvider())
            {
                csp.FromXmlString(privateKey);
                // Hashing and the choice of signing call are handled by the private Sign overload.
                return Sign<THashProvider>(buffer, csp);
            }
        }

        /// <summary>
        /// Vérifie la signature d'un message à l'aide d'une clef de chiffrement RSA.
        /// </summary>
        /// <typeparam name="THashProvider">Hashage du message signé</typeparam>
        /// <param name="buffer">Message signé en octets bruts</param>
        /// <param name="signature">Signature du message à l'aide de la clef de chiffrement asymétrique</param>
        /// <param name="publicKey">Clef RSA à utiliser pour réaliser la vérification, encodée en chaine de caractère</param>
        /// <returns>true si la signature est correcte</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
        public static Boolean Verify<THashProvider>(byte[] buffer, byte[] signature, string publicKey)
            where THashProvider : HashAlgorithm, new()
        {
            // The provider is temporary. Public XML is enough to verify.
            using (var csp = new RSACryptoServiceProvider())
            {
                // Only the public elements are required.
                csp.FromXmlString(publicKey);
                // THashProvider must be the same hash type used to sign.
                using (var provider = new THashProvider())
                    return csp.VerifyData(buffer, provider, signature);
            }
        }
    }
}
