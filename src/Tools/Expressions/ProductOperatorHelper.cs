/*
 * Maps each ProductOperator to its one-character token and back, so that ToArithmeticString and
 * Parse are inverses for Multiply, Divide and Modulo.
 */
namespace Ixriren.Framework.Tools.Expressions {
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Arithmetic product operator helper.
	/// </summary>
	internal static class ProductOperatorHelper {
		/// <summary>
		/// Converts to its arithmetic string representation.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code")]
		public static string ToArithmeticString(this ProductOperator value) {
			// Any other value, such as an integer cast to the enum, reaches the default branch and
			// throws ArgumentOutOfRangeException.
			switch (value) {
				case ProductOperator.Multiply:
					return "*";
				case ProductOperator.Divide:
					return "/";
				case ProductOperator.Modulo:
					return "%";
				default:
					throw new ArgumentOutOfRangeException("value");
			}
		}

		/// <summary>
		/// Parses the specified token value.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code")]
		public static ProductOperator Parse(string tokenValue) {
			// Matching is exact, so null, an empty string or a padded token such as " *" throws
			// rather than parsing.
			switch (tokenValue) {
				case "*":
					return ProductOperator.Multiply;
				case "/":
					return ProductOperator.Divide;
				case "%":
					return ProductOperator.Modulo;
				default:
					throw new ArgumentOutOfRangeException("tokenValue");
			}
		}
	}
}
