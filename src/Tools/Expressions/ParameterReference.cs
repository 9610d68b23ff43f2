namespace Ixriren.Framework.Tools.Expressions {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A parameter reference
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
	public class ParameterReference : IParameterReference {
		/// <summary>
		/// The name is stored as given, with no null or format check.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Design pattern for immutable objects")]
		public ParameterReference(string parameterName) {
			ParameterName = parameterName;
		}

        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        /// <value>The name of the parameter.</value>
        public string ParameterName { get; private set; }

		/// <summary>
		/// Accepts the specified the visitor to visit the current instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public virtual void Accept(ArithmeticVisitor visitor) {
			// Double dispatch: passing this as IParameterReference makes the visitor run its
			// parameter overload.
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
