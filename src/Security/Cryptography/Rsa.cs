/*
 * Manages RSA key pairs held in CryptoAPI key containers whose names are a caller prefix followed
 * by a key identifier. Each helper builds CspParameters for that name, key number and store,
 * adding UseMachineKeyStore when machineStore is set. GenerateKey and ImportKey first open the
 * container with UseExistingKey and NoPrompt as an existence probe: success means the name is
 * taken, while the CryptographicException raised for a missing container is swallowed. ExportKey
 * gives the private blob encrypted with TripleDES under a password-derived key, and ImportKey
 * reverses exactly that derivation, so both must stay in step. EnumerateKeys calls the native
 * provider API directly to list container names and strips the prefix from each.
 */
#region Using Directives

using Ixriren.Framework.Errors;
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace Ixriren.Framework.Security.Cryptography {
    /// <summary>
    /// Classe de base pour les implémentations d'algorithmes RSA spécifiques.
    /// </summary>
    public abstract class Rsa {
        #region Constantes Internes

        internal const int DEFAULT_RSA_KEY_SIZE = 2048;

        /// <summary>
        /// Together with CRYPT_SILENT, opens the provider in EnumerateKeys with no key container
        /// and no user interface; CRYPT_MACHINE_KEYSET switches the listing to machine containers.
        /// </summary>
        internal const uint CRYPT_VERIFYCONTEXT = 0xf0000000;

        internal const uint CRYPT_MACHINE_KEYSET = 0x00000020;

        internal const uint CRYPT_SILENT = 0x00000040;

        internal const uint PROV_RSA_FULL = 1;

        /// <summary>
        /// PP_ENUMCONTAINERS asks CryptGetProvParam for container names; CRYPT_FIRST restarts the
        /// listing and CRYPT_NEXT continues it.
        /// </summary>
        internal const uint PP_ENUMCONTAINERS = 2;

        internal const uint CRYPT_FIRST = 1;

        internal const uint CRYPT_NEXT = 2;

        /// <summary>
        /// The only error code that EnumerateKeys accepts as the normal end of the listing.
        /// </summary>
        internal const int ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Passed to CryptDeriveKey in ExportKey and ImportKey along with SHA1_ALGORITHM and
        /// DES_KEY_SIZE (bits); changing any of them makes earlier exports unreadable.
        /// </summary>
        internal static string TRIPLE_DES_ALGORITHM = "TripleDES";

        internal static string SHA1_ALGORITHM = "SHA1";

        internal const int DES_KEY_SIZE = 192;

        /// <summary>
        /// Compared with the algorithm identifier read from an imported blob to confirm it matches
        /// the requested key type.
        /// </summary>
        private const int CALG_RSA_KEYX = 0x0000a400;

        private const int CALG_RSA_SIGN = 0x00002400;

        #endregion

        #region Méthodes Statiques Internes

        /// <summary>
        /// Génère une clé RSA.
        /// </summary>
        /// <param name="container">Préfixe du conteneur de clefs à créer.</param>
        /// <param name="keyIdentifier">Identifiant de la clé à créer.</param>
        /// <param name="keyType">Type de clé à créer.</param>
        /// <param name="keyLength">Longueur de la clé à créer.</param>
        /// <param name="machineStore"><c>true</c> si les clés seront stockées de manière globale à la machine.</param>
        [System.Diagnostics.DebuggerHidden]
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static void GenerateKey(string container, string keyIdentifier, KeyNumber keyType, int keyLength, bool machineStore) {
            // Contrôle la longueur de la clef.
            if (keyIdentifier.Length == 0 || keyIdentifier.Length > 100) {
                // The container name is prefix plus identifier, so only the identifier length, 1
                // to 100 characters, is checked; a null identifier throws NullReferenceException
                // here.
                throw new CbpException(CbpExceptionID.CRYPTO_BAD_IDENTIFIER, "GenerateKey", keyIdentifier);
            }

            try {
                // Ouvre le conteneur.
                CspParameters p = new CspParameters();
                p.KeyContainerName = container + keyIdentifier;
                p.KeyNumber = (int)keyType;
                p.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
                if (machineStore) {
                    p.Flags |= CspProviderFlags.UseMachineKeyStore;
                }

                using (RSACryptoServiceProvider r = new RSACryptoServiceProvider(p)) {
                    // Reached only when the container opened, i.e. it already exists; a missing
                    // container makes the constructor throw the CryptographicException caught
                    // below.
                    throw new CbpException(CbpExceptionID.CRYPTO_CONTAINER_EXISTS, "GenerateKey", keyIdentifier);
                }
            }
            catch (CryptographicException) {
                // la clé n'a pas été trouvé
            }

            // Génération et enregistrement de la nouvelle clé.
            CspParameters param = new CspParameters();
            param.KeyContainerName = container + keyIdentifier;
            param.KeyNumber = (int)keyType;
            // UseArchivableKey lets the private key be exported later, which ExportKey depends on;
            // UseExistingKey is left out so the container is created.
            param.Flags = CspProviderFlags.UseArchivableKey | CspProviderFlags.NoPrompt;
            if (machineStore) {
                param.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            // keyLength is the modulus size in bits handed to the provider.
            using (RSACryptoServiceProvider c = new RSACryptoServiceProvider(keyLength, param)) {
                // Mono génère (et enregistre) la clé au premier usage seulement.
                c.ExportParameters(false);
            }
        }

        /// <summary>
        /// Enumère les clefs existantes.
        /// </summary>
        /// <param name="container">Préfixe du conteneur à parcourir.</param>
        /// <param name="machineStore"><c>true</c> si les clés sont stockées de manière globale à la machine.</param>
        /// <returns>Liste des suffixes de clef.</returns>
        [System.Diagnostics.DebuggerHidden]
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static IEnumerator<string> EnumerateKeys(string container, bool machineStore) {
            // Ouvre le fournisseur.
            uint flags = CRYPT_VERIFYCONTEXT | CRYPT_SILENT;
            if (machineStore) {
                flags |= CRYPT_MACHINE_KEYSET;
            }
            IntPtr hProv = IntPtr.Zero;
            // With CRYPT_VERIFYCONTEXT no container is opened; on failure the Win32 error code is
            // carried in the exception.
            if (!NativeMethods.CryptAcquireContext(out hProv, null, null, PROV_RSA_FULL, flags)) {
                throw new CbpException(CbpExceptionID.CRYPTO_CONTAINER_OPEN2, "EnumerateKeys", System.Runtime.InteropServices.Marshal.GetLastWin32Error());
            }

            // As this method is an iterator, nothing runs until the first MoveNext; the finally
            // releases the provider when iteration ends or the enumerator is disposed, so callers
            // must finish or dispose it.
            try {
                // Enumère les conteneurs.
                uint dwFlags = CRYPT_FIRST;
                // pcbData is both the buffer size going in and the name length coming out, which
                // is why it is reset to 1024 after each name.
                uint pcbData = 1024;
                StringBuilder pbData = new StringBuilder((int)pcbData, (int)pcbData);
                while (NativeMethods.CryptGetProvParam(hProv, PP_ENUMCONTAINERS, pbData, ref pcbData, dwFlags)) {
                    string container2Test = pbData.ToString();
                    // Uses the current culture's comparison; for prefix "App_", container
                    // "App_Key1" yields "Key1", and containers without the prefix are skipped.
                    if (container2Test.StartsWith(container)) {
                        string keyId = container2Test.Substring(container.Length);
                        yield return keyId;
                    }
                    // Only the first call uses CRYPT_FIRST; later calls continue the same listing.
                    dwFlags = CRYPT_NEXT;
                    pcbData = 1024;
                }
                int w32Error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                // The loop stops on the first failed call, so any error except ERROR_NO_MORE_ITEMS
                // is raised rather than ending silently.
                if (w32Error != ERROR_NO_MORE_ITEMS) {
                    throw new CbpException(CbpExceptionID.CRYPTO_CONTAINER_ENUMERATE, "EnumerateKeys", w32Error);
                }
                pbData = null;
            }
            finally {
                // Ferme le fournisseur.
                NativeMethods.CryptReleaseContext(hProv, 0);
            }
        }

        /// <summary>
        /// Supprimer une clé existante.
        /// </summary>
        /// <param name="container">Préfixe du conteneur de la clé.</param>
        /// <param name="keyIdentifier">Identifiant de la clé.</param>
        /// <param name="keyType">Type de la clé <c>Exchange</c> ou <c>Signature</c>.</param>
        /// <param name="machineStore"><c>true</c> si les clés sont stockées de manière globale à la machine.</param>
        [System.Diagnostics.DebuggerHidden]
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static void DeleteKey(string container, string keyIdentifier, KeyNumber keyType, bool machineStore) {
            // Chargement de la clé à détruire.
            CspParameters p = new CspParameters();
            p.KeyContainerName = container + keyIdentifier;
            p.KeyNumber = (int)keyType;
            // UseExistingKey makes a missing container throw CryptographicException instead of
            // creating a new one just to delete it.
            p.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
            if (machineStore) {
                p.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            // Setting PersistKeyInCsp to false removes the key container from the store when the
            // provider is disposed at the end of this block.
            using (RSACryptoServiceProvider r = new RSACryptoServiceProvider(p)) {
                // Suppression effective de la clé.
                r.PersistKeyInCsp = false;
            }
        }

        /// <summary>
        /// Exporte une clé publique.
        /// </summary>
        /// <param name="container">Préfixe du conteneur de la clé.</param>
        /// <param name="keyIdentifier">Identifiant de la clé.</param>
        /// <param name="keyType">Type de la clé <c>Exchange</c> ou <c>Signature</c>.</param>
        /// <param name="machineStore"><c>true</c> si les clés sont stockées de manière globale à la machine.</param>
        /// <returns>Clé exportée.</returns>
        [System.Diagnostics.DebuggerHidden]
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static string ExportPublicKey(string container, string keyIdentifier, KeyNumber keyType, bool machineStore) {
            // Chargement de la clé à exporter.
            CspParameters p = new CspParameters();
            p.KeyContainerName = container + keyIdentifier;
            p.KeyNumber = (int)keyType;
            p.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
            if (machineStore) {
                p.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            // ExportCspBlob(false) gives only the public part, returned as Base64.
            using (RSACryptoServiceProvider r = new RSACryptoServiceProvider(p)) {
                // Export effective de la clé (clé en http://www.cryptosys.net/pki/rsakeyformats.html#BLOBs).
                return Convert.ToBase64String(r.ExportCspBlob(false));
            }
        }

        /// <summary>
        /// Exporte une clé.
        /// </summary>
        /// <param name="container">Préfixe du conteneur de la clé.</param>
        /// <param name="keyIdentifier">Identifiant de la clé.</param>
        /// <param name="keyType">Type de la clé <c>Exchange</c> ou <c>Signature</c>.</param>
        /// <param name="password">Clé de chiffrement de la clé à exporter.</param>
        /// <param name="machineStore"><c>true</c> si les clés sont stockées de manière globale à la machine.</param>
        /// <returns>Clé exportée.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Usage", 
            "CA2202:Do not dispose objects multiple times", 
            Justification = "Donnez un coup d'oeil au test CryptoStreamDisposingBaseStream, s'il vous plaît.")]
        internal static string ExportKey(string container, string keyIdentifier, KeyNumber keyType, SecureString password, bool machineStore) {
            // Chargement de la clé à exporter.
            CspParameters p = new CspParameters();
            p.KeyContainerName = container + keyIdentifier;
            p.KeyNumber = (int)keyType;
            p.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
            if (machineStore) {
                p.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            using (RSACryptoServiceProvider r = new RSACryptoServiceProvider(p)) {
                using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider()) {
                    // The password's UTF-16 bytes feed PasswordDeriveBytes with no salt;
                    // CryptDeriveKey then yields a 192-bit TripleDES key, and ImportKey repeats
                    // these exact steps.
                    using (PasswordDeriveBytes password2Key = new PasswordDeriveBytes(Encoding.Unicode.GetBytes(password.Export()), null)) {
                        tdes.Key = password2Key.CryptDeriveKey(TRIPLE_DES_ALGORITHM, SHA1_ALGORITHM, DES_KEY_SIZE, new byte[8]);
                        // The IV is fixed to eight zero bytes; ImportKey sets the same value, and
                        // any change must be made in both methods.
                        tdes.IV = new byte[8];

                        // Prépare un crypteur.
                        ICryptoTransform encryptor = tdes.CreateEncryptor();
                        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                                // Chiffrement de la clé.
                                byte[] cspKeyInfo = r.ExportCspBlob(true);
                                cryptoStream.Write(cspKeyInfo, 0, cspKeyInfo.Length);
                                // Writes the padded last block into memoryStream; without it
                                // ToArray would miss the tail of the blob.
                                cryptoStream.FlushFinalBlock();

                                // Export effective de la clé (clé en http://www.cryptosys.net/pki/rsakeyformats.html#BLOBs).
                                return Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Importe une clé.
        /// </summary>
        /// <param name="container">Préfixe du conteneur de la clé.</param>
        /// <param name="keyIdentifier">Identifiant de la clé.</param>
        /// <param name="keyType">Type de la clé <c>Exchange</c> ou <c>Signature</c>.</param>
        /// <param name="privateKey">Clé à importer.</param>
        /// <param name="password">Clé de chiffrement de la clé à importer.</param>
        /// <param name="machineStore"><c>true</c> si les clés sont stockées de manière globale à la machine.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Usage",
            "CA2202:Do not dispose objects multiple times",
            Justification = "Donnez un coup d'oeil au test CryptoStreamDisposingBaseStream, s'il vous plaît.")]
        internal static void ImportKey(string container, string keyIdentifier, KeyNumber keyType, string privateKey, SecureString password, bool machineStore) {
            // Contrôle la longueur de la clef.
            if (keyIdentifier.Length == 0 || keyIdentifier.Length > 100) {
                // Same identifier length rule as GenerateKey.
                throw new CbpException(CbpExceptionID.CRYPTO_BAD_IDENTIFIER, "Ixriren.Framework.Security.Cryptography.Rsa.ImportKey", keyIdentifier);
            }

            // Chargement de la clé à importer.
            try {
                // Ouvre le conteneur.
                CspParameters p = new CspParameters();
                p.KeyContainerName = container + keyIdentifier;
                p.KeyNumber = (int)keyType;
                p.Flags = CspProviderFlags.UseExistingKey | CspProviderFlags.NoPrompt;
                if (machineStore) {
                    p.Flags |= CspProviderFlags.UseMachineKeyStore;
                }

                using (RSACryptoServiceProvider r = new RSACryptoServiceProvider(p)) {
                    // The container exists, so importing is refused instead of overwriting its
                    // key.
                    throw new CbpException(CbpExceptionID.CRYPTO_CONTAINER_EXISTS, "Ixriren.Framework.Security.Cryptography.Rsa.ImportKey", keyIdentifier);
                }
            }
            catch (CryptographicException) {
                // La clé n'a pas été trouvé.
            }

            // Importe la clé dans un conteneur temporaire.
            CspParameters param = new CspParameters();
            param.KeyContainerName = container + keyIdentifier;
            param.KeyNumber = (int)keyType;
            // UseExistingKey is left out so that opening this name creates the container the blob
            // is imported into.
            param.Flags = CspProviderFlags.NoPrompt;
            if (machineStore) {
                param.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            // Importe effectivement la clef.
            using (RSACryptoServiceProvider r2 = new RSACryptoServiceProvider(param)) {
                // Any failure below, such as a wrong password, bad Base64, a truncated blob or a
                // type mismatch, reaches the catch, which deletes the new container before
                // rethrowing.
                try {
                    using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider()) {
                        using (PasswordDeriveBytes password2Key = new PasswordDeriveBytes(Encoding.Unicode.GetBytes(password.Export()), null)) {
                            tdes.Key = password2Key.CryptDeriveKey(TRIPLE_DES_ALGORITHM, SHA1_ALGORITHM, DES_KEY_SIZE, new byte[8]);
                            tdes.IV = new byte[8];

                            // Prépare un décrypteur.
                            ICryptoTransform decryptor = tdes.CreateDecryptor();
                            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(Convert.FromBase64String(privateKey))) {
                                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                                    using (System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream()) {
                                        // Prépare un décrypteur.
                                        int blockSize = tdes.BlockSize / 8;
                                        byte[] data = new byte[blockSize];

                                        // Déchiffre la clé.
                                        int read;
                                        while ((read = cryptoStream.Read(data, 0, blockSize)) == blockSize) {
                                            memoryStream2.Write(data, 0, blockSize);
                                        }
                                        // Writes the last partial block; when the plaintext length
                                        // is a multiple of 8 this read returned 0 and nothing is
                                        // added.
                                        memoryStream2.Write(data, 0, read);
                                        byte[] keyBlob = memoryStream2.ToArray();

                                        /*
                                         Contrôle que le BLOB est valide en contrôlant l'entête et la clé.
                                         */
                                        System.IO.MemoryStream ms = new System.IO.MemoryStream(keyBlob);
                                        try {
                                            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms)) {
                                                // The reader now owns the stream, so ms is cleared
                                                // to stop the finally from disposing it a second
                                                // time; if the reader constructor throws, ms is
                                                // still set and the finally disposes it.
                                                ms = null;
                                                // Ignore tag and version.
                                                reader.ReadUInt32();

                                                // Valide la clé.
                                                uint keyUsage = reader.ReadUInt32();
                                                // The blob's first uint32 packs the header type,
                                                // version and reserved bytes, and the second is the
                                                // key algorithm identifier; key types other than
                                                // Exchange and Signature are not checked.
                                                switch (keyType) {
                                                    case KeyNumber.Exchange:
                                                        if (keyUsage != CALG_RSA_KEYX) {
                                                            throw new CbpException(CbpExceptionID.CRYPTO_BAD_EXCHANGE_KEY, "Ixriren.Framework.Security.Cryptography.Rsa.ImportKey");
                                                        }
                                                        break;
                                                    case KeyNumber.Signature:
                                                        if (keyUsage != CALG_RSA_SIGN) {
                                                            throw new CbpException(CbpExceptionID.CRYPTO_BAD_SIGNATURE_KEY, "Ixriren.Framework.Security.Cryptography.Rsa.ImportKey");
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        finally {
                                            if (ms != null) {
                                                ms.Dispose();
                                            }
                                        }
                                        // Runs only after the header check; the container keeps
                                        // the imported key because PersistKeyInCsp keeps its
                                        // default value on success.
                                        r2.ImportCspBlob(keyBlob);
                                    }
                                }
                            }
                        }
                    }
                }
                catch {
                    // Removes the container created above, so a failed import does not leave a key
                    // that would make the next GenerateKey or ImportKey report it as existing.
                    r2.PersistKeyInCsp = false;
                    throw;
                }
            }
        }

        #endregion
    }
}
