/*
 * Walks a character buffer with one cursor, handing out characters one at a time or consuming runs
 * of characters that match or fail a predicate. Every reading method shares the same _index and
 * _iLength, so Getch, Until, While and the Skip overloads all advance one common position, while
 * Peek and Eof only inspect it. SavePoint and RestorePoint keep a stack of earlier positions, so a
 * caller can try a parse and roll back; the two calls must be paired, since RestorePoint pops. The
 * CODE_ANALYSIS define makes the SuppressMessage attributes below take effect.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;



namespace Ixriren.Framework.Text
    {

    /// <summary>
    /// Objet de base pour parcours de texte
    /// </summary>
    /// <remarks>
    /// La classe prends un texte, ou une série de caractère, et permet par simple appel à GetCh les caractères les uns après les autres.
    /// Un petit set de fonction permettent d'effectuer ques actions basiques comme remplir une chaine ou trouver un caractère particulier dans une string.
    /// L'objectif est d'éviter de fastidieux calculs d'index pour des opération toute simples.
    /// L'utilisation de TextScanner dans un traitement de chaine permet d'éviter des traitements lourds de regex par example.
    /// </remarks>
    public class TextScanner
        {
        /// <summary>
        /// Holds the scanned characters. With the char[] constructor this is the caller's own
        /// array, so later changes the caller makes to it show up in the scan.
        /// </summary>
        readonly char[] _array;
        /// <summary>
        /// Index of the next character to read. Getch and the loops keep it between 0 and _iLength,
        /// but Skip(int) adds any count to it without checking.
        /// </summary>
        int _index;
        /// <summary>
        /// Length of _array, set once by the constructors. Every bounds check compares _index
        /// against it.
        /// </summary>
        int _iLength;

        /// <summary>
        /// Shared loop for Skip and SkipWhiteSpace. It advances _index until condition matches a
        /// character and leaves the cursor on that character, or on _iLength if nothing matches.
        /// When doAction is given, it sees each character that is passed over.
        /// </summary>
        void InternalUntil(Predicate<char> condition, Action<char> doAction)
            {
            // The increment runs only when the loop does not break, so the character that stops
            // the loop is never consumed.
            for (char c; _index < _iLength; _index++)
                {
                c = _array[_index];
                if (condition(c))
                    {
                    break;
                    }

                if (doAction != null)
                    {

                    doAction(c);
                    }
                }
            }


        /// <summary>
        /// ToCharArray gives the scanner its own copy of the string. The lambda passed to Check
        /// builds the null-argument error for textToScan.
        /// </summary>
        public TextScanner(string textToScan)
            {
            Check.CheckIsNotNull(textToScan, () => Check.ThrowNull("textToScan", CbpMessageID.SCANNER_NULLTEXT));
            _array = textToScan.ToCharArray();
            _iLength = _array.Length;
            }

        /// <summary>
        /// The array is kept as given, without copying, so reads see whatever the caller's array
        /// holds at the moment of reading.
        /// </summary>
        public TextScanner(char[] textToScan)
            {
            Check.CheckIsNotNull(textToScan, () => Check.ThrowNull("textToScan", CbpMessageID.SCANNER_NULLTEXT));
            _array = textToScan;
            _iLength = _array.Length;
            }

        /// <summary>
        /// Positions pushed by SavePoint and popped by RestorePoint. Reset empties this stack,
        /// while ResetCursor leaves it alone.
        /// </summary>
        readonly Stack<int> _savedPosition = new Stack<int>();
        /// <summary>
        /// Sauvegarde la position actuelle
        /// </summary>
        /// <remarks>
        /// Permet de marquer la position actuelle pour y revenir si nécessaire
        /// </remarks>
        public void SavePoint()
            {
            // Save points are pushed, so nested save points are undone in last-in, first-out
            // order.
            _savedPosition.Push(_index);
            }

        /// <summary>
        /// Restore la position précédemment enregistré
        /// </summary>
        public void RestorePoint()
            {
            // Stack.Pop throws InvalidOperationException when nothing was saved, so every
            // RestorePoint needs an earlier SavePoint.
            _index = _savedPosition.Pop();
            }

        /// <summary>
        /// Retourne le caractère actuel puis passe au caractère suivant
        /// </summary>
        /// <remarks>
        /// <para>Renvoi le caractère actuellement pointé, à l'image d'une machine à écrire, puis passe au caractère suivant.</para>
        /// <exception cref="InvalidOperationException">La fin du texte a été atteinte.</exception>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Getch")]
        public char Getch()
            {
            // Reading at or past the end throws instead of returning a sentinel, so check Eof
            // first. Example: on "ab", two calls return 'a' then 'b', and a third call throws.
            if (_index >= _iLength) throw new InvalidOperationException();
            // The post-increment returns the current character first and then moves the cursor
            // past it.
            return _array[_index++];
            }


        /// <summary>
        /// Retourne au caractère précédent sans modifier la valeur du caractère pointé
        /// </summary>
        /// <remarks>
        /// <para>Remove le pointeur en arrière sans affecter la valeur du caractère pointé.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ungetch")]
        public void Ungetch()
            {
            // Moves the cursor back one step and stops at 0, so calling it at the start does
            // nothing. Nothing needs restoring because the buffer is never written.
            if (_index > 0) _index--;
            }

        /// <summary>
        /// Retourne le caractère actuel
        /// </summary>
        /// <returns>caractère pointé</returns>
        /// <remarks>
        /// <para>Retourne le caractère pointé par la position actuelle sans modifier la position.</para>
        /// </remarks>
        /// <exception cref="InvalidOperationException">La fin du texte a été atteinte.</exception>
        public char Peek()
            {
            // Uses the same bounds rule as Getch but leaves the cursor where it is.
            if (_index < _iLength)
                return _array[_index];
            throw new InvalidOperationException();
            }

        /// <summary>
        /// Retourne le caractère situé à <paramref name="relativeIndex"/> caractères de la position actuelle
        /// </summary>
        /// <returns>caractère pointé, ou '\0' au-delà de la fin du texte</returns>
        /// <remarks>
        /// <para>Retourne le caractère relatif à la position actuelle sans modifier la position.</para>
        /// </remarks>
        /// <exception cref="IndexOutOfRangeException">la position obtenue est inférieure à 0.</exception>
        public char Peek(int relativeIndex)
            {
            // Only the upper bound is checked. A target past the end returns '\0', and a target
            // before 0 makes the array access throw. Example: on "abc" with the cursor at 2,
            // Peek(1) gives '\0' and Peek(-1) gives 'b'. A real '\0' in the text cannot be told
            // apart from the end.
            if (_index + relativeIndex < _iLength)
                return _array[_index + relativeIndex];
            return '\0';
            }



        /// <summary>
        /// Permet de vérifier la fin du texte
        /// </summary>
        /// <returns>true si le pointeur a atteind la fin du texte</returns>
        /// <remarks>
        /// <para>Retourne <c>true</c> si la fin du texte a été atteinte.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Eof")]
        public bool Eof()
            {
            // Uses >= rather than == so that a cursor pushed beyond the end by Skip(int) still
            // counts as the end.
            return (_index >= _iLength);
            }

        /// <summary>
        /// Lit le caractère actuel et vérifie qu'il vaut <paramref name="c"/>
        /// </summary>
        /// <param name="c">caractère attendu</param>
        /// <remarks>
        /// <para>Passe au caractère suivant après lecture.</para>
        /// <exception cref="InvalidOperationException">La fin du texte a été atteinte ou le caractère lu diffère de <paramref name="c"/>.</exception>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "c")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Getch")]
        public void Getch(char c)
            {
            // The character is consumed even when it does not match, so after the exception the
            // cursor is already one past it. Wrap the call in SavePoint and RestorePoint to retry.
            if (Getch() != c) throw new InvalidOperationException();
            }

        /// <summary>
        /// Remove jusqu'au caractère <paramref name="c"/>
        /// </summary>
        /// <param name="c">caractère pour stop</param>
        /// <remarks>
        /// <para>Retourne les caractères du texte jusqu'à ce que le caractère spécifié par <paramref name="c"/> soit trouvé ou que la fin du texte soit atteinte.</para>
        /// </remarks>
        /// <returns>le texte compris entre le pointeur et <paramref name="c"/></returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "c",
            Justification = "'c' est couramment utilisé pour désigner un char")]
        public string Until(char c)
            {
            // Stops on c without consuming it. Example: on "key=val" from 0, this returns "key"
            // and Peek() then gives '='. If c never occurs, it returns the rest of the text and
            // leaves Eof true.
            return Until(current => current == c, null);
            }

        /// <summary>
        /// Avance tant que la condition est respectée et exécute l'action a chaque itération
        /// </summary>
        /// <param name="condition">condition à respecter pour continuer</param>
        /// <param name="onConditionTrue">Action a effectuer lorsque la condition est validée</param>
        /// <remarks>
        /// <para>S'arrête à la première occurence qui ne vérifie pas la condition donnée en argument.</para>
        /// </remarks>
        public void While(Predicate<char> condition, Action<char> onConditionTrue)
            {
            // The condition is required; the callback may be null.
            Check.ArgumentNotNull(condition, "condition");

            // Passes over characters while they match and stops on the first one that fails,
            // leaving that character unread.
            for (char c; _index < _iLength; _index++)
                {
                c = _array[_index];
                if (!condition(c)) break;

                if (onConditionTrue != null)

                    {
                    onConditionTrue(c);
                    }
                }
            }

        /// <summary>
        /// Remove jusqu'à ce que la condition soit respectée
        /// </summary>
        /// <param name="condition">condition d'arrêt</param>
        /// <remarks>
        /// <para>contraire de skip, <see cref="Until(Predicate{char},System.Action{char})"/> scanne et retourne une portion de texte en fonction d'une condition</para>
        /// <para>Retourne le texte jusqu'à la première occurence vérifiant la condition donnée en argument.</para>
        /// </remarks>
        /// <returns>le texte compris entre le pointeur et la première occurence qui vérifie la condition</returns>
        public string Until(Predicate<char> condition)
            {
            // Same as the two-argument overload, with no callback.
            return Until(condition, null);
            }



        /// <summary>
        /// Remove jusqu'à ce que la condition soit respectée et exécute l'action a chaque itération
        /// </summary>
        /// <param name="condition">condition d'arrêt</param>
        /// <param name="onConditionTrue">Action a effectuer pour chaque caractère retourné</param>
        /// <remarks>
        /// <para>contraire de skip, <see cref="Until(Predicate{char})"/> scanne et retourne une portion de texte en fonction d'une condition</para>
        /// <para>Retourne le texte jusqu'à la première occurence vérifiant la condition donnée en argument.</para>
        /// </remarks>
        /// <returns>le texte compris entre le pointeur et la première occurence qui vérifie la condition</returns>
        public string Until(Predicate<char> condition, Action<char> onConditionTrue)
            {
            // The condition is required; onConditionTrue may be null.
            Check.ArgumentNotNull(condition, "condition");

            // Collects the characters passed over; the character that stops the loop is excluded.
            StringBuilder builder = new StringBuilder();
            char c;
            for (; _index < _iLength; _index++)
                {
                c = _array[_index];
                // The condition is tested before the callback and the append, so the stopping
                // character reaches neither of them.
                if (condition(c))
                    {
                    break;
                    }

                if (onConditionTrue != null)

                    {
                    onConditionTrue(c);
                    }

                // Each character is appended after the callback has seen it.
                builder.Append(c);
                }

            // Returns an empty string when the cursor already sits on a matching character or at
            // the end.
            return builder.ToString();
            }



        /// <summary>
        /// Remet le pointeur au premier caractère
        /// </summary>
        /// <remarks>
        /// <para>Retourne à la première position de la chaine courante.</para>
        /// </remarks>
        public void ResetCursor()
            {
            // Saved points are kept, so a later RestorePoint still returns to a position saved
            // before this call.
            _index = 0;
            }

        /// <summary>
        /// Remet le pointeur au premier caractère et vide la pile des points de sauvegarde
        /// </summary>
        /// <remarks>
        /// <para>Retourne à la première position de la chaine courante.</para>
        /// </remarks>
        public void Reset()
            {
            _index = 0;
            // Clearing the stack also discards any save points that were never restored.
            _savedPosition.Clear();
            }

        /// <summary>
        /// Remove tant que la condition <paramref name="condition"/> est vraie
        /// </summary>
        /// <param name="condition">predicate à evaluer</param>
        /// <remarks>
        /// <para>skip de caractère dans le texte tant que la condition est vérifiée</para>
        /// </remarks>
        public void Skip(Predicate<char> condition)
            {
            Check.ArgumentNotNull(condition, "condition");
            // The predicate is inverted so that InternalUntil stops on the first character that
            // fails the caller's condition.
            InternalUntil(c => !condition(c), null);
            }

        /// <summary>
        /// Remove tant que le texte est un espace blanc
        /// </summary>
        /// <remarks>
        /// <para>skip de caractère dans le texte jusqu'à ce qu'un un caractères non vide soit trouvée</para>
        /// </remarks>
        public void SkipWhiteSpace()
            {
            // Stops on the first character for which char.IsWhiteSpace is false, or at the end of
            // the text.
            InternalUntil(c => !char.IsWhiteSpace(c), null);
            }

        /// <summary>
        /// Remove <paramref name="count"/> de caractère dans le texte
        /// </summary>
        /// <param name="count">nombre de caractères pour avancer</param>
        /// <remarks>
        /// <para>skip de caractère dans le texte</para>
        /// </remarks>
        public void Skip(int count)
            {
            // count is added as is. Example: on "abc" at 0, Skip(5) sets the cursor to 5, so Eof
            // is true and Getch throws. A negative count moves the cursor backwards.
            _index += count;
            }

        }
    }
