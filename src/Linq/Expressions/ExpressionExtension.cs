using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace Ixriren.Framework.Linq.Expressions
{
    /// <summary>
    /// Linq Expression Extensions.
    /// </summary>
    public static class ExpressionExtension
    {
        /// <summary>
        /// Composes with.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="left">The left expression.</param>
        /// <param name="right">The right expression.</param>
        /// <param name="merge">The merge.</param>
        /// <returns>
        /// new Expression.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Nécessaire. Linq Extension")]
        public static Expression<T> Compose<T>(this Expression<T> left, Expression<T> right, Func<Expression, Expression, Expression> merge)
        {
            // Right is never checked for null; a null right fails with a null reference when its
            // parameters are read below.
            Check.ArgumentNotNull(left, "left");
            Check.ArgumentNotNull(merge, "merge");

            // Adapt right parameters with left
            var parameterMap = left.Parameters
                .Select((leftParameter, i) => new { Left = leftParameter, Right = right.Parameters[i] })
                .ToDictionary(p => p.Right, p => (Expression)p.Left);
            // Each parameter of right is mapped to the parameter of left at the same index, so
            // both bodies end up reading one shared set of parameters. Lambda parameters are
            // matched by reference, not by name, so without this step the merged body would refer
            // to right's parameters, which the new lambda does not declare.
            var bodyRight = right.Body.ReplaceParameters(parameterMap);

            // The result keeps left's parameter list, so it has the same delegate signature as
            // left.
            return Expression.Lambda<T>(merge(left.Body, bodyRight), left.Parameters);
        }
        
        /// <summary>
        /// Ands the specified expressions.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="left">The left expression.</param>
        /// <param name="right">The right expression.</param>
        /// <returns>new Expression</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // AndAlso short-circuits, so right's condition is only evaluated when left's is true.
            return left.Compose(right, Expression.AndAlso);
        }

        /// <summary>
        /// Ors the specified expressions.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="left">The left expression.</param>
        /// <param name="right">The right expression.</param>
        /// <returns>new Expression</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // OrElse short-circuits, so right's condition is only evaluated when left's is false.
            return left.Compose(right, Expression.OrElse);
        }

        /// <summary>
        /// Expression visitor : Replace parameters with expressions.
        /// </summary>
        private class ParameterRebinderVisitor : ExpressionVisitor
        {
            /// <summary>
            /// Keys are the parameters to replace; lookup uses reference equality, so a different
            /// ParameterExpression that has the same name is not replaced.
            /// </summary>
            private readonly Dictionary<ParameterExpression, Expression> map;

            public ParameterRebinderVisitor(Dictionary<ParameterExpression, Expression> map)
            {
                if (map == null)
                {
                    throw new ArgumentNullException("map");
                }

                this.map = map;
            }

            protected override Expression VisitParameter(ParameterExpression p)
            {
                Expression replacement;
                // Parameters missing from the map are left as they are, so a partial map only
                // rebinds the listed ones.
                if (this.map.TryGetValue(p, out replacement))
                {
                    return replacement;
                }

                return base.VisitParameter(p);
            }
        } // class
        
        /// <summary>
        /// Replaces occurence of the Parameter in Expression tree with specified expression.
        /// </summary>
        /// <param name="expression">The expression to be modified.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="replacement">The expression to substitute the parameter with.</param>
        /// <returns>Modified expression.</returns>
        public static Expression ReplaceParameter(
            this Expression expression,
            ParameterExpression parameter,
            Expression replacement)
        {
            // A single-entry map; if parameter is null, adding it to the dictionary throws
            // ArgumentNullException.
            return new ParameterRebinderVisitor(new Dictionary<ParameterExpression, Expression> { { parameter, replacement } }).Visit(expression);
        }

        /// <summary>
        /// Replaces occurences of the Parameter in the expression with dictionary entries.
        /// </summary>
        /// <param name="expression">The expression to be modified.</param>
        /// <param name="replacements">The dictionary of parameters and expressions.</param>
        /// <returns>Modified expression.</returns>
        public static Expression ReplaceParameters(this Expression expression, Dictionary<ParameterExpression, Expression> replacements)
        {
            // A null map is rejected by the visitor's constructor with ArgumentNullException.
            return new ParameterRebinderVisitor(replacements).Visit(expression);
        }
    } // class
} // namespace
