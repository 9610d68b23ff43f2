/*
 * Packs a list of command-line arguments into one opaque argument and unpacks it again.
 * SecureArguments quotes and space-joins the arguments, encrypts their UTF-16 bytes with
 * VolatileKeyCrypto, and Base64-encodes the result behind the "/SECURED=" prefix. A receiving
 * program tests an argument with IsSecuredArgument and passes it to UnsecureArguments, which
 * reverses each step. ConcatArguments and SplitArguments are the quoting pair that makes the round
 * trip return the same list, including empty strings.
 */
namespace Ixriren.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    using Ixriren.Framework.Security.Cryptography;

    /// <summary>
    /// Command line security algorithm.
    /// </summary>
    public static class SecuredCommandLine
    {
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string SECURED_ARG = "/SECURED=";

        public static string SecureArguments(IEnumerable<string> arguments)
        {
            return SECURED_ARG + Convert.ToBase64String(VolatileKeyCrypto.Crypt(Encoding.Unicode.GetBytes(ConcatArguments(arguments))));
        }

        public static bool IsSecuredArgument(string argument)
        {
            Check.CheckIsNotNull(argument, () => Check.ThrowNull("argument"));

            // Case is ignored, so "/secured=" also matches. UnsecureArguments then drops the
            // prefix by its length alone, so it expects an argument that has passed this test.
            return argument.StartsWith(SECURED_ARG, StringComparison.OrdinalIgnoreCase);
        }

        public static IEnumerable<string> UnsecureArguments(string securedArgument)
        {
            Check.CheckIsNotNull(securedArgument, () => Check.ThrowNull("securedArgument"));

            string encoded = securedArgument.Substring(SECURED_ARG.Length);
            // The bytes must be decoded with the same Unicode (UTF-16) encoding SecureArguments
            // used. Invalid Base64 makes Convert.FromBase64String throw FormatException.
            string unsecured = Encoding.Unicode.GetString(VolatileKeyCrypto.Decrypt(Convert.FromBase64String(encoded)));

            return SplitArguments(unsecured);
        }

        internal static string ConcatArguments(IEnumerable<string> arguments)
        {
            return string.Join(" ", arguments.Select(a => WriteQuotedArgument(a)));
        }

        internal static IEnumerable<string> SplitArguments(string unsecured)
        {
            IList<string> arguments = new List<string>();

            int length = unsecured.Length;
            int index = 0;

            while (index < length)
            {
                // Skip whitespace
                while (index < length && unsecured[index] == ' ')
                {
                    index++;
                }

                // Arguments are produced only from quoted segments, which is how ConcatArguments
                // writes them; any other character is skipped.
                if (index < length && unsecured[index] == '"')
                {
                    index++;
                    arguments.Add(ReadQuotedArgument(unsecured, ref index));
                }
                else
                {
                    index++;
                }
            }

            return arguments;
        }

        private static string WriteQuotedArgument(string argument)
        {
            // Backslashes are doubled before quotes are escaped; in the other order, the backslash
            // added before each quote would itself be doubled. For example, c"d is written as
            // "c\"d".
            return "\"" + argument.Replace(@"\", @"\\").Replace(@"""", @"\""") + "\"";
        }

        private static string ReadQuotedArgument(string unsecured, ref int index)
        {
            StringBuilder builder = new StringBuilder();

            while (unsecured[index] != '"')
            {
                if (unsecured[index] == '\\')
                {
                    index++;
                    builder.Append(unsecured[index]);
                }
                else
                {
                    builder.Append(unsecured[index]);
                }

                index++;
            }

            // This steps past the closing quote. The input must have been written by
            // WriteQuotedArgument, because an unclosed quote runs the index past the end and
            // throws IndexOutOfRangeException.
            index++;

            return builder.ToString();
        }
    }
}
