namespace Ixriren.Framework.Tools.Expressions {
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A custom function call
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
	public class CustomFunctionCall : ICustomFunctionCall {
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Design pattern for immutable objects")]
		public CustomFunctionCall(string functionName, IList<IArithmeticExpression> parameters) {
			FunctionName = functionName;
			// ReadOnlyCollection throws on a null list. It wraps the caller's list instead of
			// copying it, so later changes to that list show through here.
			Parameters = new ReadOnlyCollection<IArithmeticExpression>(parameters);
		}

        /// <summary>
        /// Gets the function arguments.
        /// </summary>
        /// <value>The parameters.</value>
        public IList<IArithmeticExpression> Parameters { get; private set; }

        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        /// <value>The name of the function.</value>
        public string FunctionName { get; private set; }

		/// <summary>
		/// Accepts the specified the visitor to visit the current instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public virtual void Accept(ArithmeticVisitor visitor) {
			// Double dispatch: passing this as ICustomFunctionCall makes the visitor run its
			// function call overload.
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
