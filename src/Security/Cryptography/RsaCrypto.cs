using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// Classe pour le chiffrage asymétrique RSA.
    /// </summary>
    public sealed class RsaCrypto : Rsa
    {
        /// <summary>
        /// Every container this class touches is named with this prefix followed by the key
        /// identifier. Changing it would leave keys created under the old prefix unreachable
        /// through this class.
        /// </summary>
        private static string IXRIREN_CRYPTO_CONTAINERS = "IXRIREN_";

        /// <summary>Constructeur interdit.</summary>
        private RsaCrypto()
        {
            // Interdit pour cette classe
        }

        /// <summary>
        /// Génère une nouvelle clef de chiffrage.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef </param>
        public static void GenerateKey(String keyIdentifier)
        {
            // Uses the default size from Rsa and stores the key in the machine store.
            RsaCrypto.GenerateKey(keyIdentifier, Rsa.DEFAULT_RSA_KEY_SIZE);
        }

        /// <summary>
        /// Génère une nouvelle clef de chiffrage.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef </param>
        /// <param name="keyLength">Longueur de modulo de cryptage </param>
        public static void GenerateKey(String keyIdentifier, Int32 keyLength)
        {
            // Defaults to the machine key store. Pass false through the three-argument overload to
            // use the current user's store instead.
            RsaCrypto.GenerateKey(keyIdentifier, keyLength, true);
        }

        /// <summary>
        /// Génère une nouvelle clef de chiffrage dans le stockage des clefs de la machine.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef </param>
        /// <param name="keyLength">Longueur de modulo de cryptage </param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur </param>
        public static void GenerateKey(String keyIdentifier, Int32 keyLength, Boolean machineStore)
        {
            // The key is created as an exchange key. The encrypt, decrypt and export paths below
            // open the exchange slot too, so both must stay in line.
            Rsa.GenerateKey(RsaCrypto.IXRIREN_CRYPTO_CONTAINERS, keyIdentifier, KeyNumber.Exchange, keyLength, machineStore);
        }

        /// <summary>
        /// Obtient la liste des clefs pour le stockage.
        /// </summary>
        /// <returns>Liste des clefs</returns>
        public static IEnumerator<string> EnumerateKeys()
        {
            // Lists only the machine store. Containers in the user store need the overload that
            // takes machineStore.
            return Rsa.EnumerateKeys(RsaCrypto.IXRIREN_CRYPTO_CONTAINERS, true);
        }

        /// <summary>
        /// Obtient la liste des clefs.
        /// </summary>
        /// <param name="machineStore">Type de stockage de la clef c-à-d true- Machine, false- Utilisateur</param>
        /// <returns>Liste des clefs</returns>
        public static IEnumerator<string> EnumerateKeys(Boolean machineStore)
        {
            // The prefix is passed so the listing is limited to this class's containers.
            return Rsa.EnumerateKeys(RsaCrypto.IXRIREN_CRYPTO_CONTAINERS, machineStore);
        }

        /// <summary>
        /// Supprime une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        public static void DeleteKey(String keyIdentifier)
        {
            // Deletes from the machine store only. A key with the same identifier in the user
            // store is left in place.
            RsaCrypto.DeleteKey(keyIdentifier, true);
        }

        /// <summary>
        /// Supprime une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        public static void DeleteKey(String keyIdentifier, Boolean machineStore)
        {
            // The exchange key number must match the one used at generation, or the wrong slot is
            // targeted.
            Rsa.DeleteKey(RsaCrypto.IXRIREN_CRYPTO_CONTAINERS, keyIdentifier, KeyNumber.Exchange, machineStore);
        }

        /// <summary>
        /// Exporte une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <returns>La clef</returns>
        public static String ExportPublicKey(String keyIdentifier)
        {
            // Reads from the machine store.
            return ExportPublicKey(keyIdentifier, true);
        }

        /// <summary>
        /// Exporte une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param> 
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        /// <returns>La clef</returns>
        public static String ExportPublicKey(String keyIdentifier, Boolean machineStore)
        {
            var cspParams = new CspParameters();

            // The full container name is the prefix plus the identifier, the same name GenerateKey
            // builds through Rsa.
            cspParams.KeyContainerName = RsaCrypto.IXRIREN_CRYPTO_CONTAINERS + keyIdentifier;
            // The exchange key slot, the one used when the key was generated.
            cspParams.KeyNumber = (int)KeyNumber.Exchange;
            // UseExistingKey makes a missing container throw CryptographicException instead of
            // silently creating a new key. NoPrompt prevents any CSP dialog, so the call can run
            // without a user.
            cspParams.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
            if (machineStore)
                cspParams.Flags |= CspProviderFlags.UseMachineKeyStore;

            using (var provider = new RSACryptoServiceProvider(cspParams))
            {
                // false exports the public part only. The Base64 text is the form
                // EncryptWithPublicKey expects.
                return Convert.ToBase64String(provider.ExportCspBlob(false));
            }
        }

        /// <summary>
        /// Chiffrage d'une chaine de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="data">Data à chiffrer</param>   
        /// <returns>Data chiffrée</returns>
        public static Byte[] EncryptString(String keyIdentifier, String data)
        {
            // Strings default to Unicode (UTF-16) and the machine store. DecryptString must be
            // called with the same encoding choice.
            return EncryptString(keyIdentifier, data, true);
        }

        /// <summary>
        /// Chiffrage d'une chaine de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="data">Data à chiffrer</param>
        /// <param name="unicode">true pour encodage unicode, false pour encodage ASCII</param>
        /// <returns>Data chiffrée</returns>
        public static Byte[] EncryptString(String keyIdentifier, String data, Boolean unicode)
        {
            // Defaults to the machine store.
            return RsaCrypto.EncryptString(keyIdentifier, data, unicode, true);
        }

        /// <summary>
        /// Chiffrage d'une chaine de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="data">Data à chiffrer</param>
        /// <param name="unicode">true pour encodage unicode, false pour encodage ASCII</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        /// <returns>Data chiffrée</returns>
        public static Byte[] EncryptString(String keyIdentifier, String data, Boolean unicode, Boolean machineStore)
        {
            // With ASCII, characters outside ASCII become '?' and are lost. Unicode uses two bytes
            // per character, which halves how many characters fit in one RSA block.
            return RsaCrypto.Encrypt(keyIdentifier, unicode ? Encoding.Unicode.GetBytes(data) : Encoding.ASCII.GetBytes(data), machineStore);
        }

        /// <summary>
        /// Chiffrage des données.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="data">Data à chiffrer</param>
        /// <returns>Data chiffrée</returns>
        public static Byte[] Encrypt(String keyIdentifier, Byte[] data)
        {
            // Defaults to the machine store.
            return RsaCrypto.Encrypt(keyIdentifier, data, true);
        }

        /// <summary>
        /// Chiffrage des données dans le stockage des clefs de la machine.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="data">Data à chiffrer</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        /// <returns>Data chiffrée</returns>
        public static Byte[] Encrypt(String keyIdentifier, Byte[] data, Boolean machineStore)
        {
            CspParameters cspParams = new CspParameters();

            // The container name must match the one built at generation, prefix included.
            cspParams.KeyContainerName = RsaCrypto.IXRIREN_CRYPTO_CONTAINERS + keyIdentifier;
            // The exchange key slot.
            cspParams.KeyNumber = (int)KeyNumber.Exchange;
            // A missing container throws CryptographicException rather than a new, unrelated key
            // being created and used.
            cspParams.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
            if (machineStore)
                cspParams.Flags |= CspProviderFlags.UseMachineKeyStore;

            using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider(cspParams))
            {
                // false selects PKCS#1 v1.5 padding, which limits the input to the modulus size in
                // bytes minus 11. For a 1024-bit key that is 128 - 11 = 117 bytes, or 58 Unicode
                // characters. Larger input throws CryptographicException. The output is always
                // exactly the modulus size.
                return provider.Encrypt(data, false);
            }
        }

        /// <summary>
        /// Chiffrage d'une chaine de caractères à l'aide de la clef publique.
        /// </summary>
        /// <param name="publicKey">Clef publique</param>
        /// <param name="data">Data à chiffrer</param>   
        /// <returns>Data chiffrée</returns>
        public static Byte[] EncryptStringWithPublicKey(String publicKey, String data)
        {
            // Defaults to Unicode, so the holder of the private key must decode with Unicode as
            // well.
            return EncryptStringWithPublicKey(publicKey, data, true);
        }

        /// <summary>
        /// Chiffrage d'une chaine de caractères à l'aide de la clef publique.
        /// </summary>
        /// <param name="publicKey">Clef publique</param>
        /// <param name="data">Data à chiffrer</param>
        /// <param name="unicode">true pour encodage unicode, false pour encodage ASCII</param>
        /// <returns>Data chiffrée</returns>
        public static Byte[] EncryptStringWithPublicKey(String publicKey, String data, Boolean unicode)
        {
            // The encoding chosen here must match the one used by whoever decrypts.
            return RsaCrypto.EncryptWithPublicKey(publicKey, unicode ? Encoding.Unicode.GetBytes(data) : Encoding.ASCII.GetBytes(data));
        }

        /// <summary>
        /// Chiffrage des données à l'aide de la clef publique.
        /// </summary>
        /// <param name="publicKey">Clef publique</param>
        /// <param name="data">Data à chiffrer</param>
        /// <returns>Data chiffrée</returns>
        public static Byte[] EncryptWithPublicKey(String publicKey, Byte[] data)
        {
            // The default constructor creates a temporary provider. Its own key is replaced by the
            // imported public key before it is used.
            using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider())
            {
                // Expects the Base64 CSP blob produced by ExportPublicKey. Other text makes
                // FormatException or CryptographicException surface here.
                provider.ImportCspBlob(Convert.FromBase64String(publicKey));
                // PKCS#1 v1.5 padding, the same as Encrypt, so the result can be decrypted with
                // Decrypt on the matching container.
                return provider.Encrypt(data, false);
            }
        }

        /// <summary>
        /// Déchiffrage d'une chaine de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="cipher">Data chiffrée</param>
        /// <returns>Data à déchiffrer</returns>
        public static String DecryptString(String keyIdentifier, Byte[] cipher)
        {
            // Defaults to Unicode and the machine store, matching EncryptString's defaults.
            return DecryptString(keyIdentifier, cipher, true);
        }

        /// <summary>
        /// Déchiffrage d'une chaine de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="cipher">Data chiffrée</param>
        /// <param name="unicode">true pour encodage unicode, false pour encodage ASCII</param>
        /// <returns>Data à déchiffrer</returns>
        public static String DecryptString(String keyIdentifier, Byte[] cipher, Boolean unicode)
        {
            // Defaults to the machine store.
            return RsaCrypto.DecryptString(keyIdentifier, cipher, unicode, true);
        }

        /// <summary>
        /// Déchiffrage d'une chaine de caractères.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="cipher">Data chiffrée</param>
        /// <param name="unicode">true pour encodage unicode, false pour encodage ASCII</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        /// <returns>Data à déchiffrer</returns>
        public static String DecryptString(String keyIdentifier, Byte[] cipher, Boolean unicode, Boolean machineStore)
        {
            // Throws CryptographicException if the container is missing or the cipher does not
            // match the key.
            var result = RsaCrypto.Decrypt(keyIdentifier, cipher, machineStore);
            // Decoding with a different encoding from the one used to encrypt does not throw. It
            // returns wrong text.
            return unicode ? Encoding.Unicode.GetString(result, 0, result.Length) : Encoding.ASCII.GetString(result, 0, result.Length);
        }

        /// <summary>
        /// Déchiffrage des données.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="cipher">Data chiffrée</param>
        /// <returns>Data à déchiffrer</returns>
        public static Byte[] Decrypt(String keyIdentifier, Byte[] cipher)
        {
            // Defaults to the machine store.
            return RsaCrypto.Decrypt(keyIdentifier, cipher, true);
        }

        /// <summary>
        /// Déchiffrage des données.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="cipher">Data chiffrée</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        /// <returns>Data à déchiffrer</returns>
        public static Byte[] Decrypt(String keyIdentifier, Byte[] cipher, Boolean machineStore)
        {
            CspParameters cspParams = new CspParameters();

            // The container name must match the one used to encrypt, or decryption fails.
            cspParams.KeyContainerName = RsaCrypto.IXRIREN_CRYPTO_CONTAINERS + keyIdentifier;
            cspParams.KeyNumber = (int)KeyNumber.Exchange;
            // UseExistingKey stops a missing container from being replaced by a freshly generated
            // key that could never decrypt the cipher.
            cspParams.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
            if (machineStore)
                cspParams.Flags |= CspProviderFlags.UseMachineKeyStore;

            using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider(cspParams))
            {
                // The padding flag must match Encrypt (false, PKCS#1 v1.5). A mismatch throws
                // CryptographicException.
                return provider.Decrypt(cipher, false);
            }
        }

        /// <summary>
        /// Exporte d'une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="password">Mot de passe pur exporter la clef</param>
        /// <returns>Clef exportée</returns>
        public static String ExportKey(String keyIdentifier, System.Security.SecureString password)
        {
            // Exports from the machine store.
            return RsaCrypto.ExportKey(keyIdentifier, password, true);
        }

        /// <summary>
        /// Exporte d'une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="password">Mot de passe pur exporter la clef</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        /// <returns>Clef exportée</returns>
        public static String ExportKey(String keyIdentifier, System.Security.SecureString password, Boolean machineStore)
        {
            // Prefix and exchange key number must match those used by ImportKey, so an exported
            // key can be imported back under the same identifier.
            return Rsa.ExportKey(RsaCrypto.IXRIREN_CRYPTO_CONTAINERS, keyIdentifier, KeyNumber.Exchange, password, machineStore);
        }

        /// <summary>
        /// Importe une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="privateKey">Clef privée</param>
        /// <param name="password">Mot de passe</param>
        public static void ImportKey(String keyIdentifier, String privateKey, System.Security.SecureString password)
        {
            // Imports into the machine store.
            RsaCrypto.ImportKey(keyIdentifier, privateKey, password, true);
        }

        /// <summary>
        /// Importe une clef.
        /// </summary>
        /// <param name="keyIdentifier">Identificateur de la clef</param>
        /// <param name="privateKey">Clef privée</param>
        /// <param name="password">Mot de passe</param>
        /// <param name="machineStore">Méthode de stockage de la clef true- Machine, false- Utilisateur</param>
        public static void ImportKey(String keyIdentifier, String privateKey, System.Security.SecureString password, Boolean machineStore)
        {
            // The password must be the one given to ExportKey when the key was exported.
            Rsa.ImportKey(RsaCrypto.IXRIREN_CRYPTO_CONTAINERS, keyIdentifier, KeyNumber.Exchange, privateKey, password, machineStore);
        }
    }
}
