namespace Ixriren.Framework.Tools.Expressions {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A signed expression
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
	public class SignedExpression : ISignedExpression {
		/// <summary>
		/// Values are stored without null checks. With no sign given, the sign is Plus.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Design pattern for immutable objects")]
		public SignedExpression(IArithmeticExpression operand, Sign sign = Sign.Plus) {
			Sign = sign;
			Operand = operand;
		}

		/// <summary>
		/// Gets the sign.
		/// </summary>
		/// <value>The sign.</value>
		public Sign Sign { get; private set; }

        /// <summary>
        /// Gets the operand.
        /// </summary>
        /// <value>The operand.</value>
        public IArithmeticExpression Operand { get; private set; }

		/// <summary>
		/// Accepts the specified the visitor to visit the current instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public virtual void Accept(ArithmeticVisitor visitor) {
			// Double dispatch: passing this as ISignedExpression makes the visitor run its signed
			// overload.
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
