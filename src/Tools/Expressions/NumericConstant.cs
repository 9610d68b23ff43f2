namespace Ixriren.Framework.Tools.Expressions {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A numeric constant
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
	public class NumericConstant : INumericConstant {
		/// <summary>
		/// The value is a decimal, so constants keep exact base-10 digits when written back as
		/// text.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Design pattern for immutable objects")]
		public NumericConstant(decimal value) {
			Value = value;
		}

        /// <summary>
        /// Gets the numeric value.
        /// </summary>
        /// <value>The value.</value>
        public decimal Value { get; private set; }

		/// <summary>
		/// Accepts the specified the visitor to visit the current instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public virtual void Accept(ArithmeticVisitor visitor) {
			// Double dispatch: passing this as INumericConstant makes the visitor run its constant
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
