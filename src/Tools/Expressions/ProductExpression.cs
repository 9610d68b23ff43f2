namespace Ixriren.Framework.Tools.Expressions {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A product expression
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
	public class ProductExpression : IProductExpression {
		/// <summary>
		/// Values are stored without null checks. The private setters leave the node unchanged
		/// after construction.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Design pattern for immutable objects")]
		public ProductExpression(IArithmeticExpression left, IArithmeticExpression right,
									 ProductOperator productOperator = ProductOperator.Multiply)
		{
			// With no operator given, the node is a product using Multiply.
			Left = left;
			ProductOperator = productOperator;
			Right = right;
		}

        /// <summary>
        /// Gets the left operand.
        /// </summary>
        /// <value>The left.</value>
        public IArithmeticExpression Left { get; private set; }

		/// <summary>
		/// Gets the product operator.
		/// </summary>
		/// <value>The operator.</value>
		public ProductOperator ProductOperator { get; private set; }

        /// <summary>
        /// Gets the right operand.
        /// </summary>
        /// <value>The right.</value>
        public IArithmeticExpression Right { get; private set; }

		/// <summary>
		/// Accepts the specified the visitor to visit the current instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public virtual void Accept(ArithmeticVisitor visitor) {
			// Double dispatch: passing this as IProductExpression makes the visitor run its
			// product overload.
			visitor.EnsureNotNull().Visit(this);
		}

        /// <summary>
        /// Accepts the specified the visitor to visit the current instance.
        /// </summary>
		[ExcludeFromCodeCoverage]
		public virtual T Accept<T>(ArithmeticVisitor<T> visitor) {
			// The same dispatch, returning the visitor's typed result for this node.
			return visitor.EnsureNotNull().Visit(this);
		}
	}
}
