namespace Ixriren.Framework.Tools.Expressions {
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Arithmetic Sign helper.
	/// </summary>
	internal static class SignHelper {
		/// <summary>
		/// Converts to its arithmetic string representation.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code")]
		public static string ToArithmeticString(this Sign value) {
			// A value outside the enum throws.
			switch (value) {
				case Sign.Plus:
					return "+";
				case Sign.Minus:
					return "-";
				default:
					throw new ArgumentOutOfRangeException("value");
			}
		}

		/// <summary>
		/// Parses the specified token value.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code")]
		public static Sign Parse(string tokenValue) {
			// This is the inverse of ToArithmeticString. Only "+" and "-" are accepted.
			switch (tokenValue) {
				case "+":
					return Sign.Plus;
				case "-":
					return Sign.Minus;
				default:
					throw new ArgumentOutOfRangeException("tokenValue");
			}
		}
	}
}
