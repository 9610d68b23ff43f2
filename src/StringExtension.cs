using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Ixriren.Framework
{
	/// <summary>
	/// Defines extension methods for String objects
	/// </summary>
	public static class StringExtension
	{
		#region Méthodes publiques

		/// <summary>
		/// Splits a string instance in two substrings at 'splitChar' instance.
		/// </summary>
		/// <param name="that">Instance we want splitted.</param>
		/// <param name="splitChar">Character representing the split point.</param>
		/// <param name="splitOptions">Options to sort.</param>
		/// <returns>Two substrings.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
			Justification = "fait par le Check")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "char")]
		public static string[] Split(this string that, char splitChar, StringSplitOptions splitOptions)
		{
			Check.ArgumentNotNull(that, "that");

			return that.Split(new char[] { splitChar }, splitOptions);
		}

        /// <summary>
        /// Splits a string instance in two substrings at 'splitString' instance.
        /// </summary>
        /// <param name="that">Instance we want splitted.</param>
        /// <param name="splitString">String representing the split point.</param>
        /// <returns>Two substrings.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public static string[] Split(this string that, string splitString)
        {
            return Split(that, splitString, StringSplitOptions.None);
        }

		/// <summary>
		/// Splits a string instance in two substrings at 'splitString' instance.
		/// </summary>
		/// <param name="that">Instance we want splitted.</param>
		/// <param name="splitString">String representing the split point.</param>
		/// <param name="splitOptions">Options to sort.</param>
		/// <returns>Two substrings.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static string[] Split(this string that, string splitString, StringSplitOptions splitOptions)
		{
			Check.ArgumentNotNull(that, "that");

			return that.Split(new string[] { splitString }, splitOptions);
		}

        /// <summary>
        /// Returns substring of an instance after the first 'c' (character) found.
        /// </summary>
        /// <param name="that">Instance we want substring.</param>
        /// <param name="c">Character representing the split point.</param>
        /// <returns>Substring requested</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "c",
			Justification = "'c' est souvent utilisé pour un char")]
		public static string SubstringAfter(this string that, char c)
        {
            Check.ArgumentNotNull(that, "string instance");
            int index = that.IndexOf(c);
            // When the character is absent, the result is an empty string, not the input.
            if (index < 0) return string.Empty;
            return that.Substring(index + 1);
        }
        
        /// <summary>
        /// Returns substring of an instance after the first sring 's' found.
        /// </summary>
        /// <param name="that">Instance we want substring.</param>
        /// <param name="s">String representing the split point.</param>
        /// <returns>Substring requested</returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1",
			Justification = "'s' est souvent utilisé pour une string")]
        public static string SubstringAfter(this string that, string s)
        {
            return SubstringAfter(that, s, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Returns substring of an instance after the first sring 's' found.
        /// </summary>
        /// <param name="that">Instance we want substring.</param>
        /// <param name="s">String representing the split point.</param>
        /// <param name="comparer">Comparer object</param>
        /// <returns>Substring requested</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1",
			Justification = "'s' est souvent utilisé pour une string")]
		public static string SubstringAfter(this string that, string s, StringComparison comparer)
        {
            if (that == null) throw new ArgumentNullException("that");
            // A null s throws from IndexOf. An empty s matches at 0, so the whole string is
            // returned.
            int index = that.IndexOf(s, comparer);
            if (index < 0) return string.Empty;
            // Skips the separator by its own length. For example, "a::b" with "::" gives "b".
            return that.Substring(index + s.Length);
        }

        /// <summary>
        /// Returns substring of an instance before the first 'c' found.
        /// </summary>
        /// <param name="that">Instance we want substring.</param>
        /// <param name="c">Character representing the split point.</param>
        /// <returns>Substring requested</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "c",
			Justification = "'c' est souvent utilisé pour un char")]
		public static string SubstringBefore(this string that, char c)
        {
            if (that == null) throw new ArgumentNullException("that");
            int index = that.IndexOf(c);
            if (index < 0) return string.Empty;
            return that.Substring(0, index);
        }

        /// <summary>
        /// Returns substring of an instance before the first 's' found.
        /// </summary>
        /// <param name="that">Instance we want substring.</param>
        /// <param name="s">String representing the split point.</param>
        /// <returns>Substring requested</returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s",
			Justification = "'s' est souvent utilisé pour une string")]
		public static string SubstringBefore(this string that, string s)
        {
            Check.ArgumentNotNull(that, "string instance");
            // Uses culture-sensitive matching, so ignorable characters can change where the match
            // falls.
            int index = that.IndexOf(s, StringComparison.CurrentCulture);
            if (index < 0) return string.Empty;
            return that.Substring(0, index);
        }

        /// <summary>
        /// Returns substring of an instance before the first 's' found.
        /// </summary>
        /// <param name="that">Instance we want substring.</param>
        /// <param name="s">String representing the split point.</param>
        /// <param name="comparer">Type of comparision</param>
        /// <returns>Substring requested</returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s",
			Justification = "'s' est souvent utilisé pour une string")]
		public static string SubstringBefore(this string that, string s, StringComparison comparer)
        {
            Check.ArgumentNotNull(that, "string instance");
            int index = that.IndexOf(s, comparer);
            if (index < 0) return string.Empty;
            return that.Substring(0, index);
        }

        /// <summary>
        /// Unformatt, un peu le contraire de string.Format.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unformat")]
        public static IEnumerable<string> Unformat(this string input, string format)
        {
            // Cherche les parametres entre {} pour les remplacer par des matches.
            // \\{([0-9]+)\\} - trouve un nombre entre accolades
            // {(?<C$1>.+) - match jusquà la prochaine accolade (ici on n'utilise pas [^}]+ puisque les accolades ont étés préalablement échapées)
            // }$1) - fin de match sur la prochaine accolade
            string expr = Regex.Escape(format);
            // This matches a placeholder such as {0} as it reads after Regex.Escape, where the
            // opening brace has become \{.
            Regex exArgs = new Regex("\\\\\\{([0-9]+)\\}");
            int exParams = exArgs.Matches(expr).Count;
            // Each placeholder becomes a greedy named group C0, C1 and so on. A repeated index
            // reuses the group name and keeps the last capture.
            expr = exArgs.Replace(expr, "(?<C$1>.+)");
            expr = expr.Replace("\\{\\{", "\\{")
                .Replace("}}", "}");
            expr = string.Format(CultureInfo.InvariantCulture, "^{0}$", expr);

            Regex ex = new Regex(expr);
            var m = ex.Match(input);
            List<string> matchedList = new List<string>();
            int matchIndex = 0;
            // Groups are read as C0 up to Cn-1 by count, so a format with gaps such as {0} and {2}
            // throws FormatException. A failed match also throws here.
            while (matchIndex < exParams)
            {
                string number = string.Format(CultureInfo.InvariantCulture, "C{0}", matchIndex++);
                var group = m.Groups[number];
                if (group == null || !group.Success) throw new FormatException();
                matchedList.Add(group.Value);
            }
            return matchedList;
        }

        /// <summary>
        /// Compte le nombre de fois qu'apparait la chaine "expected" dans "source"
        /// </summary>
        /// <param name="source">la chaine à parcourir</param>
        /// <param name="expected">la chaine à compter dans la source</param>
        /// <returns>nombre d'occurences de "expected" dans "source"</returns>
        /// <exception cref="ArgumentException">
        /// Si la chaine source ou expected sont nulles ou vide
        /// </exception>
		public static int Count(this string source, string expected)
        {
            Check.ArgumentNotNullOrEmpty(source, "source");
            Check.ArgumentNotNullOrEmpty(expected, "expected");

            // The removed length divided by the pattern length gives the count of non-overlapping
            // matches. For example, "aaaa" with "aa" gives (4 - 0) / 2 = 2.
            return (source.Length - source.Replace(expected, "").Length) / expected.Length;
        }

        /// <summary>
        /// Compte le nombre de fois qu'apparait le caractère "expected" dans la chaine "source"
        /// </summary>
        /// <param name="source">la chaine à parcourir</param>
        /// <param name="expected">le caractère à compter dans la source</param>
        /// <returns>nombre d'occurences de "expected" dans "source"</returns>
        /// <exception cref="ArgumentException">
        /// Si la chaine source est nulle ou vide
        /// </exception>
		public static int Count(this string source, char expected)
        {
            Check.ArgumentNotNullOrEmpty(source, "source");

            return (source.Length - source.Replace(expected.ToString(), "").Length);
        }

        #endregion

        #region Unmanaged

		/// <summary>
		/// Removes all unmanaged characters from the string.
		/// </summary>
		/// <param name="that">The string to process.</param>
		/// <returns>The cleared string.</returns>
		public static string FixUnmanaged(this string that) 
		{
			if (string.IsNullOrEmpty(that))
				return that;

			// The text is cut at the first NUL, as in a fixed-size native buffer.
			int index = that.IndexOf('\0');
			if (index >= 0)
				return that.Substring(0, index);

			return that;
		}

		/// <summary>
		/// Converts a byte array into a string.
		/// </summary>
		/// <param name="value">The byte array to process.</param>
		/// <returns>The converted string.</returns>
		public static string GetString(this byte[] value)
		{
			Check.ArgumentNotNull(value, "value");

			// Reads the bytes as UTF-16 code units in machine byte order. With an odd length, the
			// trailing byte overruns chars and BlockCopy throws.
			char[] chars = new char[value.Length / 2];
			Buffer.BlockCopy(value, 0, chars, 0, value.Length);

			return new string(chars);
		}

		/// <summary>
		/// Converts a string into a byte array.
		/// </summary>
		/// <param name="value">The string to convert.</param>
		/// <returns>The converted byte array.</returns>
		public static byte[] GetBytes(this string value)
		{
            Check.ArgumentNotNull(value, "value");

			// Two bytes for each char, raw in memory order with no encoding step, which mirrors
			// GetString.
			byte[] bytes = new byte[value.Length * 2];
			Buffer.BlockCopy(value.ToCharArray(), 0, bytes, 0, bytes.Length);

			return bytes;
        }

        static readonly char[] hexDigits = { '0', '1', '2', '3', '4', '5','6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
        
		/// <summary>
		/// Converts a binary byte array into an hexadecimal string.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>The converted string.</returns>
		public static string BinaryToHex(this byte[] value)
        {
			Check.ArgumentNotNull(value, "value");

			System.Text.StringBuilder builder = new System.Text.StringBuilder(value.Length * 2);
            for (int i = 0; i < value.Length; i++)
                builder.Append(hexDigits[(value[i] & 0xf0) >> 4]).Append(hexDigits[value[i] & 0x0f]);
            return builder.ToString();
        }

        #endregion
    }
}
