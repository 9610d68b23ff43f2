using System;
using System.Security.Cryptography;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// Classe d'extension de la classe AesCrypto.
    /// </summary>
    public static class AesCryptoExtension
    {
        #region Encryption

        /// <summary>
        /// Méthode de chiffrement d'un jeu de données.
        /// Permet de chiffrer une chaîne en utilisant une clé de chiffrement aléatoire en l'ajoutant au texte chiffré.
        /// </summary>
        /// <param name="dataToEncrypt">Jeu de données à chiffrer.</param>
        /// <param name="key">Clef de chiffrement.</param>
        /// <returns>La chaine chiffrée en Base64.</returns>
        public static string AesEncrypt(this String dataToEncrypt, String key)
        {
            // The two-argument form always passes false for invariantEncryption, so it gives the
            // same output as calling the three-argument overload with false.
            return AesCrypto.Encrypt(dataToEncrypt, key, false);
        }

        /// <summary>
        /// Méthode de chiffrement d'un jeu de données.
        /// Permet de chiffrer une chaîne en utilisant une clé de chiffrement aléatoire en l'ajoutant au texte chiffré.
        /// </summary>
        /// <param name="dataToEncrypt">Jeu de données à chiffrer.</param>
        /// <param name="key">Clef de chiffrement.</param>
        /// <param name="invariantEncryption">Définit si le chifrement de la chaine est par défaut pour un tableau de byte ou non disponible en un byte[].</param>
        /// <returns>La chaine chiffrée en Base64.</returns>
        public static string AesEncrypt(this String dataToEncrypt, String key, Boolean invariantEncryption)
        {
            // Data encrypted here goes back through AesDecrypt(string, string), which takes no
            // invariantEncryption flag, so AesCrypto.Decrypt has to handle either setting by
            // itself.
            return AesCrypto.Encrypt(dataToEncrypt, key, invariantEncryption);
        }

        /// <summary>
        /// Méthode de chiffrement d'un jeu de données.
        /// Permet de chiffrer un tableau d'octets en utilisant une clé de chiffrement aléatoire en l'ajoutant au texte chiffré.
        /// </summary>
        /// <param name="dataToEncrypt">Jeu de données à chiffrer.</param>
        /// <param name="key">Clef de chiffrement.</param>
        /// <returns>Les données chiffrées.</returns>
        public static byte[] AesEncrypt(this byte[] dataToEncrypt, byte[] key)
        {
            // Same defaulting rule as the string form: invariantEncryption is false, and the key
            // is a byte array that is handed to AesCrypto unchanged.
            return AesCrypto.Encrypt(dataToEncrypt, key, false);
        }

        /// <summary>
        /// Méthode de chiffrement d'un jeu de données.
        /// Permet de chiffrer un tableau d'octets en utilisant une clé de chiffrement aléatoire en l'ajoutant au texte chiffré.
        /// </summary>
        /// <param name="dataToEncrypt">Jeu de données à chiffrer.</param>
        /// <param name="key">Clef de chiffrement.</param>
        /// <param name="invariantEncryption">Définit si le chifrement de la chaine est par défaut pour un tableau de byte ou non disponible en un byte[].</param>
        /// <returns>Les données chiffrées.</returns>
        public static byte[] AesEncrypt(this byte[] dataToEncrypt, byte[] key, Boolean invariantEncryption)
        {
            // Counterpart of AesDecrypt(byte[], byte[]), which takes no flag; output made with
            // either flag value is handed to the same decryption routine.
            return AesCrypto.Encrypt(dataToEncrypt, key, invariantEncryption);
        }

        /// <summary>
        /// Méthode de chiffrement d'un jeu de données.
        /// Permet de chiffrer un flux en utilisant une clé de chiffrement aléatoire en l'ajoutant au texte chiffré.
        /// </summary>
        /// <param name="dataToEncrypt">Jeu de données à chiffrer.</param>
        /// <param name="key">Clef de chiffrement.</param>
        /// <param name="outputStream">Flux recevant les données chiffrées.</param>
        public static void AesEncrypt(this System.IO.Stream dataToEncrypt, byte[] key, System.IO.Stream outputStream)
        {
            // Nothing is returned; the encrypted bytes go only to outputStream, and this method
            // neither opens nor disposes either stream, so the caller keeps ownership of both.
            AesCrypto.Encrypt(dataToEncrypt, key, false, outputStream);
        }

        /// <summary>
        /// Méthode de chiffrement d'un jeu de données.
        /// Permet de chiffrer un flux en utilisant une clé de chiffrement aléatoire en l'ajoutant au texte chiffré.
        /// </summary>
        /// <param name="dataToEncrypt">Jeu de données à chiffrer.</param>
        /// <param name="key">Clef de chiffrement.</param>
        /// <param name="invariantEncryption">Définit si le chifrement de la chaine est par défaut pour un tableau de byte ou non disponible en un byte[].</param>
        /// <param name="outputStream">Flux recevant les données chiffrées.</param>
        public static void AesEncrypt(this System.IO.Stream dataToEncrypt, byte[] key, Boolean invariantEncryption, System.IO.Stream outputStream)
        {
            // Stream form of the overload above with the flag exposed; the caller still opens,
            // positions and disposes both streams.
            AesCrypto.Encrypt(dataToEncrypt, key, invariantEncryption, outputStream);
        }
        #endregion

        #region Decryption

        /// <summary>
        /// Méthode de déchiffrement d'un jeu de données.
        /// Permet de déchiffrer une chaîne préalablement chiffrée en utilisant la méthode de chiffrement AESEncrypt.
        /// </summary>
        /// <param name="encryptedData">Jeu de données à déchiffrer.</param>
        /// <param name="key">Clef de déchiffrement.</param>
        /// <returns>La chaine déchiffrée.</returns>
        public static String AesDecrypt(this String encryptedData, String key)
        {
            // Every string, byte and stream overload in this class forwards its arguments to
            // AesCrypto as they are, so empty, null or wrong-key input is handled, or rejected,
            // only by AesCrypto.
            return AesCrypto.Decrypt(encryptedData, key);
        }

        /// <summary>
        /// Méthode de déchiffrement d'un jeu de données.
        /// Permet de déchiffrer un tableau d'octets préalablement chiffré en utilisant la méthode de chiffrement AESEncrypt.
        /// </summary>
        /// <param name="encryptedData">Jeu de données à déchiffrer.</param>
        /// <param name="key">Clef de déchiffrement.</param>
        /// <returns>Les données déchiffrées.</returns>
        public static byte[] AesDecrypt(this byte[] encryptedData, byte[] key)
        {
            // The key must be the same byte array that was passed to AesEncrypt(byte[], byte[])
            // for the data.
            return AesCrypto.Decrypt(encryptedData, key);
        }

        /// <summary>
        /// Méthode de déchiffrement d'un jeu de données.
        /// Permet de déchiffrer un flux préalablement chiffré en utilisant la méthode de chiffrement AESEncrypt.
        /// </summary>
        /// <param name="encryptedData">Jeu de données à déchiffrer.</param>
        /// <param name="key">Clef de déchiffrement.</param>
        /// <param name="outputStream">Flux recevant les données déchiffrées.</param>
        public static void AesDecrypt(this System.IO.Stream encryptedData, byte[] key, System.IO.Stream outputStream)
        {
            // The decrypted data is written to outputStream, and this method does not close or
            // rewind either stream.
            AesCrypto.Decrypt(encryptedData, key, outputStream);
        }

        #endregion

    }
}
