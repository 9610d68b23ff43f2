namespace Ixriren.Framework.Tools.Expressions {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// An addition expression
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
	public class AdditionExpression : IAdditionExpression {
		/// <summary>
		/// Values are stored without null checks. The private setters leave the node unchanged
		/// after construction.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Design pattern for immutable objects")]
		public AdditionExpression(IArithmeticExpression left, IArithmeticExpression right,
									 AdditionOperator additionOperator = AdditionOperator.Plus)
		{
			// With no operator given, the node is an addition using Plus.
			Left = left;
			AdditionOperator = additionOperator;
			Right = right;
		}

        /// <summary>
        /// Gets the left operand.
        /// </summary>
        /// <value>The left.</value>
        public IArithmeticExpression Left { get; private set; }

		/// <summary>
		/// Gets the addition operator.
		/// </summary>
		/// <value>The operator.</value>
		public AdditionOperator AdditionOperator { get; private set; }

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
			// Double dispatch: passing this as IAdditionExpression makes the visitor run its
			// addition overload.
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
