/*
 * Null guards that return their argument, so callers can throw ArgumentNullException early and
 * keep chaining, as in visitor.EnsureNotNull().Visit(this).
 */
using System;

namespace Ixriren.Framework.Tools.Expressions
{
    internal static class ArithmeticVisitorExtension
    {
        public static ArithmeticVisitor EnsureNotNull(
            [ValidatedNotNull] this ArithmeticVisitor visitor)
        {
            if (visitor == null)
            {
                throw new ArgumentNullException("visitor");
            }

            return visitor;
        }

        public static ArithmeticVisitor<T> EnsureNotNull<T>(
            [ValidatedNotNull] this ArithmeticVisitor<T> visitor)
        {
            if (visitor == null)
            {
                throw new ArgumentNullException("visitor");
            }

            return visitor;
        }

        /// <summary>
        /// For a value-type T the null test is always false, so only reference-type expressions can
        /// throw here.
        /// </summary>
        public static T EnsureNotNull<T>(
            [ValidatedNotNull] this T expression) where T : IArithmeticExpression
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            return expression;
        }

        internal sealed class ValidatedNotNullAttribute : Attribute
        {
        }
    }
}
