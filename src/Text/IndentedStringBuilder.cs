/*
 * Wraps a StringBuilder so that each line written with text is prefixed by the indent string,
 * repeated once per current level. Indent and Unindent move the level, and every public method
 * returns the same instance so calls can be chained.
 */
using System;
using System.Linq;
using System.Text;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework.Text
{
    public class IndentedStringBuilder
    {
		private StringBuilder Builder
		{
			get;
			set;
		}

        public int IndentCount
        {
            get;
            set;
        }

        public string IndentChars
        {
            get;
            set;
        }

        public IndentedStringBuilder()
            : this(new StringBuilder())
        {
        }

        /// <summary>
        /// The given builder is written to directly, so appends and Clear also change the caller's
        /// builder.
        /// </summary>
        public IndentedStringBuilder(StringBuilder builder)
        {
            Check.ArgumentNotNull(builder, "builder");

            Builder = builder;
            IndentChars = "\t";
            IndentCount = 0;
        }

        public IndentedStringBuilder Indent()
        {
            IndentCount++;
            return this;
        }

        public IndentedStringBuilder Unindent()
        {
            // Clamped at zero, so extra Unindent calls never produce a negative level.
            IndentCount = Math.Max(0, IndentCount - 1);
            return this;
        }

        private string Indent(string value)
        {
			Check.ArgumentNotNull(value, "value");

            // With IndentCount 2 and IndentChars a tab, "x" becomes "\t\tx".
            return string.Concat(EnumerableExtension.Append(Enumerable.Repeat(IndentChars, IndentCount), value));
        }

        public IndentedStringBuilder AppendLine()
        {
			// Writes only a line break, so blank lines carry no indentation.
			Builder.AppendLine();
            return this;
        }

        public IndentedStringBuilder AppendLine(string value)
        {
			Check.ArgumentNotNull(value, "value");

			Builder.Append(Indent(value));
            return this.AppendLine();
        }

		public IndentedStringBuilder AppendLineFormat(IFormatProvider provider, string format, params object[] parameters)
		{
			Check.ArgumentNotNull(provider, "provider");
			Check.ArgumentNotNullOrEmpty(format, "format");
			Check.ArgumentNotNull(parameters, "parameters");

			return this.AppendLine(string.Format(provider, format, parameters));
		}

		public IndentedStringBuilder Clear()
		{
			Builder.Clear();
			return this;
		}

		public override string ToString()
		{
			return Builder.ToString();
		}
    }
}
