using System;
using System.Security.Cryptography;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// Fournit les utilitaires pour gérer les clefs RSA
    /// </summary>
    public static class RsaKeyProvider
    {
        /// <summary>
        /// Création d'une clef RSA sous forme de tableaux d'octets bruts
        /// </summary>
        /// <returns>La clef RSA</returns>
        public static RsaKey<byte[]> CreateTemporaryBinaryKey()
        {
            // With no CspParameters, the key is held in a temporary container that is not
            // persisted, so it exists only in the returned copies.
            using (var csp = new RSACryptoServiceProvider())
            {
                RsaKey<byte[]> key = new RsaKey<byte[]>();
                // true includes the private part. Both blobs describe the same key pair because
                // they come from one provider.
                key.PrivateKey = csp.ExportCspBlob(true);
                // The public blob is what RsaHelper.Encrypt and Verify expect.
                key.PublicKey = csp.ExportCspBlob(false);
                return key;
            }
        }

        /// <summary>
        /// Création d'une clef RSA sous forme de RSAParameters
        /// </summary>
        /// <returns>La clef RSA</returns>
        public static RsaKey<RSAParameters> CreateTemporaryKey()
        {
            // The key is not persisted. It exists only in the returned parameters.
            using (var csp = new RSACryptoServiceProvider())
            {
                RsaKey<RSAParameters> key = new RsaKey<RSAParameters>();
                // true includes the private fields. Callers must keep PrivateKey protected, since
                // it holds the whole key.
                key.PrivateKey = csp.ExportParameters(true);
                key.PublicKey = csp.ExportParameters(false);
                return key;
            }
        }

        /// <summary>
        /// Suprime la clef RSA demandée par son nom
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        public static void DeleteKey(string containerName)
        {
            // Only the machine store is targeted, and no prefix is added to the name.
            CspParameters param = new CspParameters();
            param.KeyContainerName = containerName;
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            // Opening the container creates it if it does not exist, so deleting a missing name
            // does not throw.
            using (var csp = new RSACryptoServiceProvider(param))
            {
                // Clearing persistence before dispose removes the container from the store.
                csp.PersistKeyInCsp = false;
            }
        }

        /// <summary>
        /// Récupère la clef RSA demandée par son nom, fourni sous forme de tableaux d'octets bruts
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        /// <returns>La clef RSA</returns>
        public static RsaKey<byte[]> GetBinaryKey(string containerName)
        {
            var param = new CspParameters();
            param.KeyContainerName = containerName;
            // Without UseExistingKey, an unknown name gets a new key generated and saved under
            // that name, and that key is returned.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            try
            {
                using (var csp = new RSACryptoServiceProvider(param))
                {
                    // Exporting the private blob requires the key to be exportable. Otherwise
                    // CryptographicException is raised and wrapped below.
                    return new RsaKey<byte[]>() { PrivateKey = csp.ExportCspBlob(true), PublicKey = csp.ExportCspBlob(false) };
                }
            }
            catch (CryptographicException ex)
            {
                // The original exception is kept as the inner exception.
                throw new CbpException(
                    CbpExceptionID.UnableToAccessCryptoServiceProvider,
                    CbpMessageID.RetrievingRSAKey,
                    ex);
            }
        }

        /// <summary>
        /// Récupère la clef RSA demandée par son nom, fourni sous forme de RSAParameters
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        /// <returns>La clef RSA</returns>
        public static RsaKey<RSAParameters> GetKey(string containerName)
        {
            var param = new CspParameters();
            param.KeyContainerName = containerName;
            // Without UseExistingKey, an unknown name produces a newly generated key.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            try
            {
                using (var csp = new RSACryptoServiceProvider(param))
                {
                    // Both halves come from the same container, so they always form one pair.
                    return new RsaKey<RSAParameters>() { PrivateKey = csp.ExportParameters(true), PublicKey = csp.ExportParameters(false) };
                }
            }
            catch (CryptographicException ex)
            {
                // The original exception is kept as the inner exception.
                throw new CbpException(
                    CbpExceptionID.UnableToAccessCryptoServiceProvider,
                    CbpMessageID.RetrievingRSAKey,
                    ex);
            }
        }

        /// <summary>
        /// Ecris sur disque la clef sous forme de tableaux d'octets bruts
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        /// <param name="key">La clef RSA</param>
        public static void SetBinaryKey(string containerName, byte[] key)
        {
            var param = new CspParameters();
            param.KeyContainerName = containerName;
            // A named container is persisted by default, so the import below is written to the
            // machine store.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            using (var csp = new RSACryptoServiceProvider(param))
            {
                // Replaces whatever key the container held. The blob may be public-only or
                // private.
                csp.ImportCspBlob(key);
            }
        }

        /// <summary>
        /// Ecris sur disque la clef sous forme de RSAParameters
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        /// <param name="key">La clef RSA</param>
        public static void SetKey(string containerName, RSAParameters key)
        {
            var param = new CspParameters();
            param.KeyContainerName = containerName;
            // A named container is persisted by default, so the imported key stays in the machine
            // store.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            using (var csp = new RSACryptoServiceProvider(param))
            {
                // Overwrites the key already held in the container.
                csp.ImportParameters(key);
            }
        }

        /// <summary>
        /// Création d'une clef RSA sous forme de chaine de caractère au format xml
        /// </summary>
        /// <returns>La clef RSA</returns>
        public static RsaKey<String> CreateTemporaryXmlKey()
        {
            // The key is not persisted. It exists only in the returned strings.
            using (var csp = new RSACryptoServiceProvider())
            {
                RsaKey<string> key = new RsaKey<string>();
                // true includes the private elements. PublicKey from the same provider is the
                // matching half.
                key.PrivateKey = csp.ToXmlString(true);
                key.PublicKey = csp.ToXmlString(false);
                return key;
            }
        }

        /// <summary>
        /// Récupère la clef RSA demandée par son nom, fourni sous forme de chaine de caractère au format xml
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        /// <returns>La clef RSA</returns>
        public static RsaKey<String> GetXmlKey(string containerName)
        {
            var param = new CspParameters();
            param.KeyContainerName = containerName;
            // Without UseExistingKey, an unknown name creates and returns a new key.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            using (var csp = new RSACryptoServiceProvider(param))
            {
                // ToXmlString(true) throws CryptographicException if the key is not exportable.
                // That exception is not wrapped here.
                return new RsaKey<String>() { PrivateKey = csp.ToXmlString(true), PublicKey = csp.ToXmlString(false) };
            }
        }

        /// <summary>
        /// Ecris sur disque la clef sous forme de chaine de caractère au format xml
        /// </summary>
        /// <param name="containerName">Nom de la clef</param>
        /// <param name="key">La clef RSA</param>
        public static void SetXmlKey(string containerName, String key)
        {
            var param = new CspParameters();
            param.KeyContainerName = containerName;
            // A named container is persisted by default, so the XML key is written to the machine
            // store.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            using (var csp = new RSACryptoServiceProvider(param))
            {
                // Overwrites the key already held in the container.
                csp.FromXmlString(key);
            }
        }
    }

    /// <summary>
    /// Classe permettant de gérer des clefs RSA
    /// </summary>
    /// <typeparam name="T">Format des clefs</typeparam>
    public class RsaKey<T>
    {
        /// <summary>
        /// Instances are created only inside this assembly, by RsaKeyProvider.
        /// </summary>
        internal RsaKey() { }

        /// <summary>La clef publique</summary>
        public T PublicKey { get; internal set; }

        /// <summary>La clef privée</summary>
        public T PrivateKey { get; internal set; }
    }
}
