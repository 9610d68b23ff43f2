/*
 * Signs and verifies data with RSA keys kept in named CSP key containers, and forwards key
 * management to the Rsa base helpers. Every container name is the class prefix followed by the
 * caller's keyIdentifier, and every key uses KeyNumber.Signature, so Sign and Verify open exactly
 * the keys that GenerateKey or ImportKey placed there. Overloads without machineStore pass true
 * and select the machine key store. String overloads without unicode encode as UTF-16.
 * VerifyWithPublicKey needs no container and works from a Base64 key blob alone.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Ixriren.Framework.Security.Cryptography
{
    public sealed class RsaSignature : Rsa
    {
        /// <summary>
        /// Every container name this class builds starts with this prefix. Keys placed under one
        /// value cannot be found by Sign or Verify under another, so it must stay the same wherever
        /// keys are created and used.
        /// </summary>
        private static string IXRIREN_SIGNATURE_CONTAINERS = "CEGIDSIGN_";

        /// <summary>
        /// A private constructor on a sealed class means the type is only used through its static
        /// members.
        /// </summary>
        private RsaSignature()
        {
        }

        /// <summary>
        /// Génération d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        public static void GenerateKey(string keyIdentifier)
        {
            // Uses the base DEFAULT_RSA_KEY_SIZE and the machine store.
            GenerateKey(keyIdentifier, DEFAULT_RSA_KEY_SIZE, true);
        }

        /// <summary>
        /// Génération d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="keyLength">Taille de la clé RSA.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        public static void GenerateKey(string keyIdentifier, int keyLength, bool machineStore)
        {
            // Passes the prefix and KeyNumber.Signature, the same pair Sign and Verify later use
            // to open the key.
            GenerateKey(IXRIREN_SIGNATURE_CONTAINERS, keyIdentifier, KeyNumber.Signature, keyLength, machineStore);
        }

        /// <summary>
        /// Enumération des clés RSA disponibles.
        /// </summary>
        /// <returns>Enumérateur contenant les identifiants des clés RSA disponibles.</returns>
        public static IEnumerator<string> EnumerateKeys()
        {
            // Uses the machine store, like the other short overloads.
            return EnumerateKeys(true);
        }

        /// <summary>
        /// Enumération des clés RSA disponibles.
        /// </summary>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Enumérateur contenant les identifiants des clés RSA disponibles.</returns>
        public static IEnumerator<string> EnumerateKeys(bool machineStore)
        {
            // Hands the prefix to the base enumeration, so only containers under this class's
            // prefix are concerned.
            return EnumerateKeys(IXRIREN_SIGNATURE_CONTAINERS, machineStore);
        }

        /// <summary>
        /// Suppression d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        public static void DeleteKey(string keyIdentifier)
        {
            // Uses the machine store, so this overload does not reach a key held in the user
            // store.
            DeleteKey(keyIdentifier, true);
        }

        /// <summary>
        /// Suppression d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        public static void DeleteKey(string keyIdentifier, bool machineStore)
        {
            // Deletes the Signature key of container prefix+keyIdentifier through the Rsa base
            // helper.
            Ixriren.Framework.Security.Cryptography.Rsa.DeleteKey(IXRIREN_SIGNATURE_CONTAINERS, keyIdentifier, KeyNumber.Signature, machineStore);
        }

        /// <summary>
        /// Exportation de la clé publique d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <returns>Clé publique.</returns>
        public static string ExportPublicKey(string keyIdentifier)
        {
            // Uses the machine store.
            return ExportPublicKey(keyIdentifier, true);
        }

        /// <summary>
        /// Exportation de la clé publique d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Clé publique.</returns>
        public static string ExportPublicKey(string keyIdentifier, bool machineStore)
        {
            // Returns the base helper's string form of the public part of the Signature key in the
            // prefixed container.
            return Ixriren.Framework.Security.Cryptography.Rsa.ExportPublicKey(IXRIREN_SIGNATURE_CONTAINERS, keyIdentifier, KeyNumber.Signature, machineStore);
        }

        /// <summary>
        /// Signature d'une chaîne de caractères (encodage UNICODE).
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données à signer.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <returns>Signature.</returns>
        public static byte[] SignString(string keyIdentifier, string data, HashAlgorithm hashType)
        {
            // Defaults to UTF-16 and the machine store; the verifying side must use the same
            // encoding to reproduce the signed bytes.
            return SignString(keyIdentifier, data, hashType, true, true);
        }

        /// <summary>
        /// Signature d'une chaîne de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données à signer.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <param name="unicode">Les caractères sont encodés en UNICODE (sinon, ASCII)</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Signature.</returns>
        public static byte[] SignString(string keyIdentifier, string data, HashAlgorithm hashType, bool unicode, bool machineStore)
        {
            // The encoding decides the exact bytes that are signed. "é" is two bytes in UTF-16 but
            // becomes '?' in ASCII, so under ASCII, strings that differ only in non-ASCII
            // characters get the same signature. A null data throws from GetBytes before any key
            // is opened.
            return Sign(keyIdentifier, unicode ? Encoding.Unicode.GetBytes(data) : Encoding.ASCII.GetBytes(data), hashType, machineStore);
        }

        /// <summary>
        /// Signature d'un buffer de données.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données à signer.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <returns>Signature.</returns>
        public static byte[] Sign(string keyIdentifier, byte[] data, HashAlgorithm hashType)
        {
            // Uses the machine store.
            return Sign(keyIdentifier, data, hashType, true);
        }

        /// <summary>
        /// Signature d'un buffer de données.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données à signer.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Signature.</returns>
        public static byte[] Sign(string keyIdentifier, byte[] data, HashAlgorithm hashType, bool machineStore)
        {
            // Opens the existing container prefix+keyIdentifier. UseExistingKey makes the provider
            // throw a CryptographicException when no such key exists, instead of generating a new
            // one. NoPrompt forbids any user interface.
            CspParameters parameters = new CspParameters();
            parameters.KeyContainerName = IXRIREN_SIGNATURE_CONTAINERS + keyIdentifier;
            parameters.KeyNumber = (int)KeyNumber.Signature;
            parameters.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;

            // Without this flag the container is looked up in the current user's profile, so the
            // store chosen here must match the store the key was created in.
            if (machineStore)
                parameters.Flags |= CspProviderFlags.UseMachineKeyStore;

            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(parameters))
            {
                // SignData hashes data with hashType and signs the digest with PKCS#1 v1.5
                // padding. The signature is as long as the key modulus, for example 256 bytes for
                // a 2048-bit key. hashType is used as given and is not disposed here.
                return rsa.SignData(data, hashType);
            }
        }

        /// <summary>
        /// Vérifie la signature d'une chaîne de caractères (encodage Unicode).
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool VerifyString(string keyIdentifier, string data, byte[] signature, HashAlgorithm hashType)
        {
            // Uses UTF-16 and the machine store, matching the SignString defaults.
            return VerifyString(keyIdentifier, data, signature, hashType, true, true);
        }

        /// <summary>
        /// Vérifie la signature d'une chaîne de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <param name="unicode">Les caractères sont encodés en UNICODE (sinon, ASCII)</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool VerifyString(string keyIdentifier, string data, byte[] signature, HashAlgorithm hashType, bool unicode, bool machineStore)
        {
            // Must use the same unicode flag as the signing call; otherwise the bytes differ and
            // verification returns false.
            return Verify(keyIdentifier, unicode ? Encoding.Unicode.GetBytes(data) : Encoding.ASCII.GetBytes(data), signature, hashType, machineStore);
        }

        /// <summary>
        /// Vérifie la signature d'un buffer de données.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool Verify(string keyIdentifier, byte[] data, byte[] signature, HashAlgorithm hashType)
        {
            // Uses the machine store.
            return Verify(keyIdentifier, data, signature, hashType, true);
        }

        /// <summary>
        /// Vérifie la signature d'un buffer de données.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool Verify(string keyIdentifier, byte[] data, byte[] signature, HashAlgorithm hashType, bool machineStore)
        {
            // Uses the same container lookup as Sign, so this overload needs the key container on
            // this machine. UseExistingKey makes a missing container throw instead of returning
            // false.
            CspParameters parameters = new CspParameters();
            parameters.KeyContainerName = IXRIREN_SIGNATURE_CONTAINERS + keyIdentifier;
            parameters.KeyNumber = (int)KeyNumber.Signature;
            parameters.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;

            if (machineStore)
                parameters.Flags |= CspProviderFlags.UseMachineKeyStore;

            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(parameters))
            {
                // A mismatched or altered signature gives false, not an exception.
                return rsa.VerifyData(data, hashType, signature);
            }
        }

        /// <summary>
        /// Vérifie la signature d'une chaîne de caractères (encodage Unicode).
        /// </summary>
        /// <param name="publicKey">Clé publique.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool VerifyStringWithPublicKey(string publicKey, string data, byte[] signature, HashAlgorithm hashType)
        {
            // Defaults to UTF-16.
            return VerifyStringWithPublicKey(publicKey, data, signature, hashType, true);
        }

        /// <summary>
        /// Vérifie la signature d'une chaîne de caractères.
        /// </summary>
        /// <param name="publicKey">Clé publique.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <param name="unicode">Les caractères sont encodés en UNICODE (sinon, ASCII)</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool VerifyStringWithPublicKey(string publicKey, string data, byte[] signature, HashAlgorithm hashType, bool unicode)
        {
            // Follows the same encoding rule as VerifyString, but no key container is involved.
            return VerifyWithPublicKey(publicKey, unicode ? Encoding.Unicode.GetBytes(data) : Encoding.ASCII.GetBytes(data), signature, hashType);
        }

        /// <summary>
        /// Vérifie la signature d'un buffer de données.
        /// </summary>
        /// <param name="publicKey">Clé publique.</param>
        /// <param name="data">Données.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="hashType">Algorithme de hashage.</param>
        /// <returns>Résultat de la vérification.</returns>
        public static bool VerifyWithPublicKey(string publicKey, byte[] data, byte[] signature, HashAlgorithm hashType)
        {
            // The provider names no container, so the imported key is not tied to any stored
            // container.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                // publicKey must be the Base64 text of a CSP key blob. Invalid Base64 throws
                // FormatException, and a blob that cannot be imported throws
                // CryptographicException.
                rsa.ImportCspBlob(Convert.FromBase64String(publicKey));

                // Returns false on a signature mismatch.
                return rsa.VerifyData(data, hashType, signature);
            }
        }

        /// <summary>
        /// Exportation d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="password">Mot de passe de protection de la clé exportée.</param>
        /// <returns>Le blob contenant la clé.</returns>
        public static string ExportKey(string keyIdentifier, SecureString password)
        {
            // Uses the machine store.
            return ExportKey(keyIdentifier, password, true);
        }

        /// <summary>
        /// Exportation d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="password">Mot de passe de protection de la clé exportée.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        /// <returns>Le blob contenant la clé.</returns>
        public static string ExportKey(string keyIdentifier, SecureString password, bool machineStore)
        {
            // Exports the Signature key from the prefixed container through the base helper.
            return ExportKey(IXRIREN_SIGNATURE_CONTAINERS, keyIdentifier, KeyNumber.Signature, password, machineStore);
        }

        /// <summary>
        /// Importation d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="privateKey">La clé RSA à importer.</param>
        /// <param name="password">Mot de passe permettant de déchiffrer la clé.</param>
        public static void ImportKey(string keyIdentifier, string privateKey, SecureString password)
        {
            // Uses the machine store.
            ImportKey(keyIdentifier, privateKey, password, true);
        }

        /// <summary>
        /// Importation d'une clé RSA.
        /// </summary>
        /// <param name="keyIdentifier">Identifiant de la clé RSA.</param>
        /// <param name="privateKey">La clé RSA à importer.</param>
        /// <param name="password">Mot de passe permettant de déchiffrer la clé.</param>
        /// <param name="machineStore">Utiliser le stockage des clés au niveau ordinateur (par défaut, stockage utilisateur).</param>
        public static void ImportKey(string keyIdentifier, string privateKey, SecureString password, bool machineStore)
        {
            // Imports into container prefix+keyIdentifier with KeyNumber.Signature, the same name
            // Sign and Verify open.
            ImportKey(IXRIREN_SIGNATURE_CONTAINERS, keyIdentifier, KeyNumber.Signature, privateKey, password, machineStore);
        }
    }
}
