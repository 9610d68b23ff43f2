/*
 * Rebuilds arithmetic expression trees by visiting children first and creating a new parent only
 * when a child instance changed or RebuildAll is set, so unchanged subtrees come back as the same
 * instances. Subclasses override individual Visit methods to return replacements. The change then
 * spreads upward because each parent compares child references. OnArithmeticExpressionRebuilt is
 * the hook for a replaced node, and because children are visited first it fires bottom-up.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.Tools.Expressions
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design")]
    public abstract class DefaultArithmeticRebuilder : ArithmeticVisitor<IArithmeticExpression>
    {
        /// <summary>
        /// When true, every composite and leaf visit builds a new node, which turns the walk into a
        /// full copy of the tree.
        /// </summary>
        protected bool RebuildAll { get; set; }

        /// <summary>
        /// Compares references, since the operands are interface types with no equality operator of
        /// their own.
        /// </summary>
        protected void NotifyIfChanged(IArithmeticExpression originalValue, IArithmeticExpression newValue)
        {
            if (originalValue != newValue)
            {
                OnArithmeticExpressionRebuilt(originalValue, newValue);
            }
        }

        protected virtual void OnArithmeticExpressionRebuilt(
            IArithmeticExpression originalValue, IArithmeticExpression newValue)
        {
        }

        /// <summary>
        /// A null child gives null back without being visited, so a rebuilt node keeps a null
        /// operand null.
        /// </summary>
        protected virtual IArithmeticExpression VisitArithmeticExpression(IArithmeticExpression expression)
        {
            IArithmeticExpression result = null;
            if (expression != null)
            {
                result = expression.Accept(this);
            }

            return result;
        }

        protected virtual IList<TArithmeticExpression> VisitList<TArithmeticExpression>(
            IList<TArithmeticExpression> list) where TArithmeticExpression : IArithmeticExpression
        {
            // Copy-on-write: the original list is returned untouched unless an item changes. For
            // [a, b, c] where only b becomes b2, the copy is made at i = 1 as [a, b, c], then b2
            // is written at 1 and c at 2, which gives the new list [a, b2, c].
            IList<TArithmeticExpression> result = list;
            if (list != null)
            {
                List<TArithmeticExpression> newList = null;
                for (int i = 0; i < list.Count; i++)
                {
                    TArithmeticExpression item =
                        (TArithmeticExpression)VisitArithmeticExpression(list[i]);
                    if (newList == null && (object)list[i] != (object)item)
                    {
                        newList = new List<TArithmeticExpression>(list);
                        result = newList;
                    }

                    if (newList != null)
                    {
                        newList[i] = item;
                    }
                }
            }

            return result;
        }

        public override IArithmeticExpression Visit(
            IAdditionExpression expression)
        {
            var newValue = expression.EnsureNotNull();
            var newLeft = VisitArithmeticExpression(expression.Left);
            var newRight = VisitArithmeticExpression(expression.Right);
            // Any changed child reference, or RebuildAll, forces a new node; otherwise the
            // original instance is returned and no notification fires.
            if (newLeft != expression.Left || newRight != expression.Right
                || RebuildAll)
            {
                newValue = new AdditionExpression(
                    newLeft, newRight, expression.AdditionOperator);
            }

            NotifyIfChanged(expression, newValue);
            return newValue;
        }

        public override IArithmeticExpression Visit(IProductExpression expression)
        {
            var newValue = expression.EnsureNotNull();
            var newLeft = VisitArithmeticExpression(expression.Left);
            var newRight = VisitArithmeticExpression(expression.Right);
            if (newLeft != expression.Left || newRight != expression.Right
                || RebuildAll)
            {
                newValue = new ProductExpression(
                    newLeft, newRight, expression.ProductOperator);
            }

            NotifyIfChanged(expression, newValue);
            return newValue;
        }

        public override IArithmeticExpression Visit(ISignedExpression expression)
        {
            var newValue = expression.EnsureNotNull();
            var newOperand = VisitArithmeticExpression(expression.Operand);
            if (newOperand != expression.Operand || RebuildAll)
            {
                newValue = new SignedExpression(newOperand, expression.Sign);
            }

            NotifyIfChanged(expression, newValue);
            return newValue;
        }

        /// <summary>
        /// Leaf visits do not call NotifyIfChanged, so copies made here for RebuildAll raise no
        /// OnArithmeticExpressionRebuilt.
        /// </summary>
        public override IArithmeticExpression Visit(INumericConstant expression)
        {
            var newValue = expression.EnsureNotNull();
            if (RebuildAll)
            {
                newValue = new NumericConstant(expression.EnsureNotNull().Value);
            }

            return newValue;
        }

        public override IArithmeticExpression Visit(
            ISubArithmeticExpression expression)
        {
            var newValue = expression.EnsureNotNull();
            var newOperand = VisitArithmeticExpression(
                expression.ArithmeticExpression);
            if (newOperand != expression.ArithmeticExpression || RebuildAll)
            {
                newValue = new SubArithmeticExpression(newOperand);
            }

            NotifyIfChanged(expression, newValue);
            return newValue;
        }

        public override IArithmeticExpression Visit(
            IParameterReference expression)
        {
            var newValue = expression.EnsureNotNull();
            if (RebuildAll)
            {
                newValue = new ParameterReference(expression.ParameterName);
            }

            return newValue;
        }

        public override IArithmeticExpression Visit(
            ICustomFunctionCall expression)
        {
            var newValue = expression.EnsureNotNull();
            var newList = VisitList(expression.Parameters);
            // Relies on VisitList returning the same list instance when nothing changed; only the
            // reference is checked, so any new list forces a rebuild.
            if (newList != expression.Parameters || RebuildAll)
            {
                newValue = new CustomFunctionCall(
                    expression.FunctionName, newList);
            }

            NotifyIfChanged(expression, newValue);
            return newValue;
        }
    }
}
