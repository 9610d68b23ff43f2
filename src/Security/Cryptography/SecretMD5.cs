/*
 * Keyed message check built on MD5. ComputeHash XORs the secret key into the middle of a copy of
 * the message and hashes the result; Sign puts that 16-byte digest in front of the message. Unsign
 * splits the digest off, recomputes it with the same key and throws when the two differ. The
 * Stream overload of ComputeHash gets the same digest without loading the stream, through
 * ComputeHashStreamWrapper, which applies the same XOR window while MD5 reads. Sender and receiver
 * must share the exact key bytes.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Security.Cryptography
{
    /// <summary>
    /// Synthèse de message qui utilise une signature secrète pour garantir la provenance d'un message.
    /// </summary>
    public static class SecretMD5
    {
        #region Public Methods

        /// <summary>
        /// Signe un message à l'aide d'une clé secrète partagée.
        /// Principe : un mdp utilisateur doit être connu par l'expéditeur et le destinaitaire du message.
        /// L'expéditeur calcule le ComputeHash du message avec le mot de passe.
        /// Le destinataire vérifie le hashcode aprés avoir calculé le ComputeHash du message à son réception.
        /// </summary>
        /// <param name="buffer">Message.</param>
        /// <param name="secretKey">Mot de passe fourni par l'expéditeur et connu du destinataire.</param>
        /// <returns>Message signé.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Le CodeAnalysis ne prend pas en compte les extensions Ixriren.Framework.Check.")]
        public static byte[] Sign(byte[] buffer, byte[] secretKey)
        {
            Check.CheckIsNotNull(buffer, () => Check.ThrowNull("buffer"));
            Check.CheckIsNotNull(secretKey, () => Check.ThrowNull("secretKey"));

            // On calcule le hash secret
            byte[] hashSecret = ComputeHash(buffer, secretKey);

            // On rajoute le hash devant le message
            byte[] signedBuffer = new byte[buffer.Length + hashSecret.Length];
            // Bytes 0 to 15 hold the MD5 digest and the unchanged message follows, so a 10-byte
            // message gives a 26-byte result.
            Array.Copy(hashSecret, signedBuffer, hashSecret.Length);
            Array.Copy(buffer, 0, signedBuffer, hashSecret.Length, buffer.Length);
            return signedBuffer;
        }

        /// <summary>
        /// Désigne un message à l'aide d'une clé secrète partagée.
        /// </summary>
        /// <param name="buffer">Message.</param>
        /// <param name="secretKey">Mot de passe fourni par l'expéditeur et connu du destinataire.</param>
        /// <returns>Message désigné.</returns>
        /// <exception cref="CbpException">En cas d'invalidité de la signature.</exception>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unsign", Justification = "Understandable neologism")]
        public static byte[] Unsign(byte[] buffer, byte[] secretKey)
        {
            Check.CheckIsNotNull(buffer, () => Check.ThrowNull("buffer"));
            Check.CheckIsNotNull(secretKey, () => Check.ThrowNull("secretKey"));

            // On récupére le hash du message
            byte[] hashSecret = new byte[16];
            // Takes the first 16 bytes as the digest, the layout Sign writes. A buffer shorter
            // than 16 bytes makes Array.Copy throw before any comparison.
            Array.Copy(buffer, hashSecret, hashSecret.Length);

            // On récupére le message originel
            byte[] originalBuffer = new byte[buffer.Length - hashSecret.Length];
            // Everything after the digest is the message. A buffer of exactly 16 bytes yields an
            // empty message, whose hash is still checked.
            Array.Copy(buffer, hashSecret.Length, originalBuffer, 0, buffer.Length - hashSecret.Length);

            // On calcule le hash secret du message originel
            byte[] computedHashSecret = ComputeHash(originalBuffer, secretKey);
            // On lève l'exception si les hashs secrets ne sont pas les mêmes
            if (!ArrayHelper.AreEqual(computedHashSecret, hashSecret))
                throw new CbpException(CbpExceptionID.InvalidSignature, String.Empty);

            // Reached only when the digests match; a wrong key or a changed byte throws
            // CbpException instead.
            return originalBuffer;
        }

        /// <summary>
        /// Calcul de la valeur de hachage du message combiné avec la clé secrète.
        /// </summary>
        /// <param name="buffer">Message.</param>
        /// <param name="secretKey">Mot de passe fourni par l'expéditeur et connu du destinataire.</param>
        /// <returns>Valeur du hachage.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Le CodeAnalysis ne prend pas en compte les extensions Ixriren.Framework.Check.")]
        public static byte[] ComputeHash(byte[] buffer, byte[] secretKey)
        {
            Check.CheckIsNotNull(buffer, () => Check.ThrowNull("buffer"));
            Check.CheckIsNotNull(secretKey, () => Check.ThrowNull("secretKey"));

            // On calcule les indexs de démarage et d'arrêt
            // --> le but est d'éloigner le mdp utilisateur des extrémités du message
            int start = (buffer.Length - secretKey.Length) / 2;
            // The key covers buffer indexes start to stop, centred. With a 10-byte buffer and a
            // 4-byte key, start = 3 and stop = 6; with an 11-byte buffer, integer division still
            // gives start = 3.
            int stop = 0;
            int secretIndex = 0;
            if (buffer.Length - secretKey.Length > 0)
            {
                stop = start + secretKey.Length - 1;
                secretIndex = 0;
            }
            else
            {
                // When the key is at least as long as the buffer, every buffer byte is XORed with
                // the middle of the key. Buffer 4, key 10: start = (4-10)/2 = -3, so secretIndex =
                // 3 and key bytes 3 to 6 cover buffer bytes 0 to 3. Equal lengths use the whole
                // key from index 0. An empty buffer gives stop = -1, and the loop does nothing.
                secretIndex = -start;
                start = 0;
                stop = buffer.Length - 1;
            }

            // Combinaison du message et du mot de passe à l'aide d'un OU EXCLUSIF
            byte[] hashedBuffer = new byte[buffer.Length];
            // Works on a copy, so the caller's buffer, which Sign still copies afterwards, is left
            // untouched.
            Array.Copy(buffer, hashedBuffer, buffer.Length);
            for (int i = start; i <= stop; i++)
            {
                hashedBuffer[i] = (byte)(hashedBuffer[i] ^ secretKey[secretIndex++]);
            }
            
            // Simple calcul de la valeur de hachage du message combiné avec le mot de passe
            using (MD5 md5 = MD5.Create())
            {
                // Always returns 16 bytes, the size Unsign expects.
                return md5.ComputeHash(hashedBuffer);
            }
        }

        /// <summary>
        /// Calcul de la valeur de hachage du message combiné avec la clé secrète.
        /// </summary>
        /// <param name="buffer">Message.</param>
        /// <param name="secretKey">Mot de passe fourni par l'expéditeur et connu du destinataire.</param>
        /// <returns>Valeur du hachage.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Le CodeAnalysis ne prend pas en compte les extensions Ixriren.Framework.Check.")]
        public static byte[] ComputeHash(Stream buffer, byte[] secretKey)
        {
            Check.CheckIsNotNull(buffer, () => Check.ThrowNull("buffer"));
            Check.CheckIsNotNull(secretKey, () => Check.ThrowNull("secretKey"));

            // Simple calcul de la valeur de hachage du message combiné avec le mot de passe
            using (MD5 md5 = MD5.Create())
            {
                // Gives the same result as the array overload applied to the bytes from the
                // stream's current position to its end; the stream is read forward from where it
                // stands.
                return md5.ComputeHash(new ComputeHashStreamWrapper(buffer, secretKey));
            }
        }


        #endregion

        /// <summary>
        /// Classe d'aide au calcul du hash de grands buffers.
        /// Elimine le besoin de charger tout le flux en mémoire.
        /// </summary>
        class ComputeHashStreamWrapper : Stream
        {
            private Stream _inner;
            private byte[] _secretKey;
            /// <summary>
            /// Counts bytes read through this wrapper, starting from the inner position at
            /// construction; _startIndex and _stopIndex use the same origin.
            /// </summary>
            private long _currentPosition;
            private long _startIndex;
            private long _stopIndex;
            private long _secretIndex;

            public ComputeHashStreamWrapper(Stream inner, byte[] secretKey)
            {
                // On calcule les indexs de démarage et d'arrêt
                // --> le but est d'éloigner le mdp utilisateur des extrémités du message
                _inner = inner;
                _secretKey = secretKey;
                // length is what remains from the current position, so the window matches the
                // array overload run on those bytes. The inner stream must support Length and
                // Position.
                var length = _inner.Length - _inner.Position;
                _startIndex = (length - secretKey.Length) / 2;
                if (length - secretKey.Length > 0)
                {
                    _stopIndex = _startIndex + secretKey.Length - 1;
                    _secretIndex = 0;
                }
                else
                {
                    _secretIndex = -_startIndex;
                    _startIndex = 0;
                    _stopIndex = length - 1;
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                Check.ArgumentNotNull(buffer, "buffer");
                // Remembers where this chunk starts, so window indexes can be translated into
                // buffer indexes.
                var oldCurrentPosition = _currentPosition;
                var result = _inner.Read(buffer, offset, count);
                _currentPosition += result;
                // Combinaison du message et du mot de passe à l'aide d'un OU EXCLUSIF
                if ((_startIndex <= _stopIndex) && (_startIndex >= oldCurrentPosition) && (_startIndex < _currentPosition))
                {
                    // Translates window indexes into buffer positions, and lastIndex clips the
                    // window to the bytes actually read. Window 3 to 6 with reads of 5 bytes: the
                    // first call XORs positions 3 and 4 with key bytes 0 and 1, the second call
                    // positions 0 and 1 with key bytes 2 and 3.
                    long start = _startIndex - oldCurrentPosition + offset;
                    long stop = start + (_stopIndex - _startIndex);
                    long lastIndex = stop > offset + result - 1 ? offset + result - 1 : stop;
                    for (long i = start; i <= lastIndex; i++)
                    {
                        buffer[i] = (byte)(buffer[i] ^ _secretKey[_secretIndex++]);
                        // Advancing _startIndex lets the next Read resume the window where this
                        // one stopped. Once it passes _stopIndex the condition fails, and later
                        // chunks pass through unchanged.
                        _startIndex++;
                    }
                }
                // A zero result at end of stream leaves the condition false, so nothing is
                // altered.
                return result;
            }

            public override int ReadByte()
            {
                throw new NotImplementedException();
            }

            public override bool CanWrite { get { return false; } }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            /// <summary>
            /// Returns the length of the whole inner stream, not of the part still to read.
            /// </summary>
            public override long Length { get { return _inner.Length; } }
            public override long Position { get { return _inner.Position; } set { throw new NotImplementedException(); } }
            public override void Flush()
            {
                throw new NotImplementedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotImplementedException();
            }

            public override void SetLength(long value)
            {
                throw new NotImplementedException();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                throw new NotImplementedException();
            }
        }
    }
}
