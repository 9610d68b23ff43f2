/*
 * Signs and checks XML documents by storing a hash of the root element in one of two attributes on
 * that root. V1 hashes the root's OuterXml, wrapped in the built-in salt X, with MD5 and stores 32
 * uppercase hex digits in C_S. V2 hashes the root's UTF-16 OuterXml with SecretMD5 and the
 * caller's key, and stores Base64 in C_S2. Sign and IsSigned share GetSignature, which removes the
 * version's own attribute, hashes, then appends it back, so the stored value never feeds its own
 * hash. The other version's attribute is not removed, so it is hashed: adding a V1 signature after
 * a V2 one makes the V2 check fail, and the reverse also holds.
 */
namespace Ixriren.Framework.Security.Cryptography
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    /// <summary>Fonctions de gestion de signatures de documents XML.</summary>
    public static class CbpSignedXml
    {
        /// <summary>
        /// Unqualified attribute name on the root element that holds the V1 hex signature.
        /// </summary>
        private static string C_S = "Ixriren_Signature";

        /// <summary>
        /// Unqualified attribute name on the root element that holds the V2 Base64 signature.
        /// </summary>
        private static string C_S2 = "Ixriren_Signature2";

        /// <summary>
        /// Salt written both before and after the serialized XML in the V1 hash input, so the same
        /// document hashed elsewhere without it gives a different digest.
        /// </summary>
        private static string X = "SIGNATURE_SALT_PLACEHOLDER";

        /// <summary>
        /// Replaces CLOSE_TAG_WITH_SPACE before V1 hashing, so "&lt;a b='1' /&gt;" and "&lt;a
        /// b='1'/&gt;" hash the same; the replacement applies anywhere in the text, including
        /// attribute values.
        /// </summary>
        private static string CLOSE_TAG = "/>";

        private static string CLOSE_TAG_WITH_SPACE = " />";

        /// <summary>
        /// Hashed between the normalized XML and the closing salt, so V1 signatures depend on this
        /// exact text.
        /// </summary>
        private static string UTF8_ENCODING = "UTF-8";   // W3C impose des caractères en majuscule donc ne pas modifier.
        
        /// <summary>
        /// Teste la signature du document.
        /// </summary>
        /// <param name="document">Document à tester.</param>
        /// <returns><c>true</c> si le document est signé, <c>false</c> sinon.</returns>
        [Obsolete("Cette version V1 de signature ne doit plus être utilisée pour des nouvelles signatures.")]
        public static bool IsSigned(this XmlDocument document)
        {
            // ReadSignature reads the DocumentElement of the given document, so a null document
            // throws here instead of returning false.
            var signature = ReadSignature(document, true);
            // A missing or empty attribute gives false without hashing; otherwise the stored text
            // must match the recomputed hex exactly, including case.
            return !string.IsNullOrEmpty(signature) && (GetSignature(document) == signature);
        }

        /// <summary>
        /// Teste la signature du document.
        /// </summary>
        /// <param name="document">Document à tester.</param>
        /// <param name="secretKey">Clé secrète pour la signature. Ne peut être nulle.</param>
        /// <returns><c>true</c> si le document est signé, <c>false</c> sinon.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1059:MembersShouldNotExposeCertainConcreteTypes", 
            MessageId = "System.Xml.XmlNode",
            Justification = "Signature requires concrete type")]
        public static bool IsSigned(this XmlDocument document, byte[] secretKey)
        {
            // Reads only the C_S2 attribute; a V1 attribute on the root is hashed as ordinary
            // content.
            var signature = ReadSignature(document, false);
            return !string.IsNullOrEmpty(signature) && (GetSignature(document, secretKey) == signature);
        }

        /// <summary>
        /// Génère une signature pour un document.
        /// </summary>
        /// <param name="document">Document à signer.</param>
        /// <returns>Document signé.</returns>
        [Obsolete("Cette version V1 de signature ne doit plus être utilisée pour des nouvelles signatures.")]
        public static XmlDocument Sign(this XmlDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // Si le document est vide, pas de signature.
            if (!document.HasChildNodes)
            {
                // Returns null instead of the document; the file overloads rely on this to skip
                // saving.
                return null;
            }

            // Récupère la signature.
            var signature = GetSignature(document);
            if (string.IsNullOrEmpty(signature))
            {
                // An empty result means the root had neither attributes nor children once C_S was
                // removed, e.g. "<root/>"; nothing is written and null is returned.
                return null;
            }

            // Récupère l'attribut de signature (l'ajoute si nécessaire).
            var signatureNode = GetNodeSignature(document, true) 
                ?? (XmlAttribute)document.DocumentElement.Attributes.Append(document.CreateAttribute(C_S));

            // Assigne la signature.
            signatureNode.Value = signature;

            // Renvoit le document signé.
            return document;
        }

        /// <summary>
        /// Signe le document.
        /// </summary>
        /// <param name="document">Document à signer.</param>
        /// <param name="secretKey">Clé secrète pour la signature. Ne peut être nulle.</param>
        /// <returns>Document signé.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode")]
        public static XmlDocument Sign(this XmlDocument document, byte[] secretKey)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // Si le document est vide, pas de signature.
            if (!document.HasChildNodes)
            {
                return null;
            }

            // Récupère la signature.
            var signature = GetSignature(document, secretKey);
            if (string.IsNullOrEmpty(signature))
            {
                return null;
            }

            // Récupère l'attribut de signature (l'ajoute si nécessaire).
            var signatureNode = GetNodeSignature(document, false) 
                ?? (XmlAttribute)document.DocumentElement.Attributes.Append(document.CreateAttribute(C_S2));

            // Assigne la signature.
            signatureNode.Value = signature;

            // Renvoit le document signé.
            return document;
        }

        /// <summary>Teste la signature d'un document.</summary>
        /// <param name="fileName">Fichier à tester.</param>
        /// <returns><c>true</c> si le document est signé. <c>false</c> sinon.</returns>
        [Obsolete("Cette version V1 de signature ne doit plus être utilisée pour des nouvelles signatures.")]
        public static bool IsSigned(string fileName)
        {
            // A missing file gives false, but a malformed file still throws from XmlDocument.Load.
            return File.Exists(fileName) && IsSigned(ReadXmlDocument(fileName));
        }

        /// <summary>Teste la signature d'un document.</summary>
        /// <param name="fileName">Fichier à tester signé.</param>
        /// <param name="secretKey">Clé secrète pour la signature. Ne peut être nulle.</param>
        /// <returns><c>true</c> si le document est signé. <c>false</c> sinon.</returns>   
        public static bool IsSigned(string fileName, byte[] secretKey)
        {
            return File.Exists(fileName) && IsSigned(ReadXmlDocument(fileName), secretKey);
        }

        /// <summary>
        /// Signe un fichier XML.
        /// </summary>
        /// <param name="filename">Nom du fichier à signer.</param>
        /// <param name="signedFilename">Nom du fichier signé.</param>
        /// <returns>Document signé.</returns>
        [Obsolete("Cette version V1 de signature ne doit plus être utilisée pour des nouvelles signatures.")]
        public static XmlDocument Sign(string filename, string signedFilename)
        {
            // Signe le document.
            var document = Sign(ReadXmlDocument(filename));
            // Sign returned null for an empty document, so no output file is created in that case.
            if (document != null)
            {
                document.Save(signedFilename);
            }

            // Renvoit le document signé.
            return document;
        }
        
        /// <summary>
        /// Signe un fichier XML.
        /// </summary>
        /// <param name="fileName">Nom du fichier à signer.</param>
        /// <param name="signedFileName">Nom du fichier signé.</param>
        /// <param name="secretKey">Clé secrète pour la signature. Ne peut être nulle.</param>
        /// <returns>Document signé.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming", 
            "CA1704:IdentifiersShouldBeSpelledCorrectly", 
            MessageId = "signedfile")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1059:MembersShouldNotExposeCertainConcreteTypes", 
            MessageId = "System.Xml.XmlNode", 
            Justification = "Signature requires concrete type")]
        public static XmlDocument Sign(string fileName, string signedFileName, byte[] secretKey)
        {
            // Signe le document.
            var document = Sign(ReadXmlDocument(fileName), secretKey);
            if (document != null)
            {
                document.Save(signedFileName);
            }

            // Renvoit le document signé.
            return document;
        }

        /// <summary>
        /// Récupère un attribut signé.
        /// </summary>
        /// <param name="document">Document</param>
        /// <returns>Attributs signé.</returns>
        private static XmlAttribute GetNodeSignature(XmlDocument document, bool isV1)
        {
            // Looks the attribute up by plain name, with no namespace; returns null when the
            // document has no root element.
            return document.DocumentElement == null ? null : (XmlAttribute)document.DocumentElement.Attributes.GetNamedItem(isV1 ? C_S : C_S2);
        }

        /// <summary>
        /// Retourne la signature d'un document.
        /// </summary>
        /// <param name="document">Document dont on cherche à extraire la signature.</param>
        /// <returns>Signature du document.</returns>
        private static string GetSignature(XmlDocument document)
        {
            // Si pas de document, pas de signature.
            var element = document.DocumentElement;
            if (element == null)
            {
                // The empty string is the signal that Sign treats as "do not sign".
                return string.Empty;
            }

            // Si la signature est affectée, nous l'enlevons avant le calcul.
            var signature = GetNodeSignature(document, true);
            if (signature != null)
            {
                // Must happen before OuterXml is read, or the old signature value would be part of
                // its own hash and no stored value could match.
                element.Attributes.Remove(signature);
            }

            // Si le document n'a pas d'attribut ou fils aucune signature n'est nécessaire.
            if (element.Attributes.Count == 0 && element.ChildNodes.Count == 0)
            {
                // Runs after the removal, so a root that held only its signature attribute counts
                // as empty.
                return string.Empty;
            }

            byte[] hash;
            using (var md5 = MD5.Create())
            {
                // Hash input is X, then OuterXml with " />" changed to "/>", then "UTF-8", then X,
                // all encoded as UTF-8; MD5 yields 16 bytes.
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(X + element.OuterXml.Replace(CLOSE_TAG_WITH_SPACE, CLOSE_TAG) + UTF8_ENCODING + X));
            }

            if (signature != null)
            {
                // Append puts the attribute last among the root's attributes; the order does not
                // affect the hash because this attribute is removed before hashing.
                element.Attributes.Append(signature);
            }

            var result = string.Empty;
            foreach (var b in hash)
            {
                // Each byte becomes two uppercase hex digits, e.g. 0x0A gives "0A", so the 16
                // bytes give 32 characters.
                result += string.Format(CultureInfo.InvariantCulture, "{0:X2}", b);
            }

            return result;
        }

        /// <summary>
        /// Récupère la signature d'un document.
        /// </summary>
        /// <param name="document">Document dont on cherche à extraire la signature.</param>
        /// <param name="secretKey">Clé secrète pour la signature. Ne peut être nulle.</param>
        /// <returns>Signature du document.</returns>
        private static string GetSignature(XmlDocument document, byte[] secretKey)
        {
            // Si pas de document, pas de signature.
            var element = document.DocumentElement;
            if (element == null)
            {
                return string.Empty;
            }

            // Si la signature est affectée, nous l'enlevons avant le calcul.
            var signature = GetNodeSignature(document, false);
            // Only C_S2 is removed; this version does not apply the " />" normalization, and the
            // XML is encoded as UTF-16 before hashing with the key.
            if (signature != null)
            {
                element.Attributes.Remove(signature);
            }

            // Si le document n'a pas d'attribut ou fils aucune signature n'est nécessaire.
            if (element.Attributes.Count == 0 && element.ChildNodes.Count == 0)
            {
                return string.Empty;
            }

            // Calcule la signature.
            var result = SecretMD5.ComputeHash(Encoding.Unicode.GetBytes(element.OuterXml), secretKey);

            // Rétablit la signature si nécessaire.
            if (signature != null)
            {
                // Restores the attribute after hashing so that a check leaves the document as it
                // found it, apart from the attribute now being last.
                element.Attributes.Append(signature);
            }

            // Renvoit le résultat.
            return Convert.ToBase64String(result);
        }

        /// <summary>
        /// Retourne la signature courrante du document.
        /// </summary>
        /// <param name="document">Document.</param>
        /// <param name="isV1"><c>true</c> si l'on doit retourner la signature version 1.</param>
        /// <returns>Signature du document.</returns>
        private static string ReadSignature(XmlDocument document, bool isV1)
        {
            var signeture = GetNodeSignature(document, isV1);
            // A missing attribute maps to the empty string, which both IsSigned overloads treat as
            // unsigned.
            return signeture != null ? signeture.Value : string.Empty;
        }

        /// <summary>
        /// Lit un fichier XML.
        /// </summary>
        /// <param name="fileName">Fichier à lire.</param>
        /// <returns>Document lu.</returns>
        private static XmlDocument ReadXmlDocument(string fileName)
        {
            // Charge le document xml.
            var result = new XmlDocument();
            // Throws when the file is missing or not well-formed XML; the Sign file overloads do
            // not check File.Exists first.
            result.Load(fileName);
            return result;
        }
    }
}
