namespace Ixriren.Framework.Tools.Expressions {
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Arithmetic Addition operator helper.
	/// </summary>
	internal static class AdditionOperatorHelper {
		/// <summary>
		/// Converts to its arithmetic string representation.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code")]
		public static string ToArithmeticString(this AdditionOperator value) {
			// Each operator maps to one symbol. A value outside the enum throws.
			switch (value) {
				case AdditionOperator.Plus:
					return "+";
				case AdditionOperator.Minus:
					return "-";
				default:
					throw new ArgumentOutOfRangeException("value");
			}
		}

		/// <summary>
		/// Parses the specified token value.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code")]
		public static AdditionOperator Parse(string tokenValue) {
			// This is the inverse of ToArithmeticString. Only "+" and "-" are accepted, with exact
			// match and no trimming.
			switch (tokenValue) {
				case "+":
					return AdditionOperator.Plus;
				case "-":
					return AdditionOperator.Minus;
				default:
					throw new ArgumentOutOfRangeException("tokenValue");
			}
		}
	}
}
