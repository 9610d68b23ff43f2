namespace Ixriren.Framework.Tools.Expressions {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// Arithmetic to infix string generator.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design")]
	public class ArithmeticGenerator : ArithmeticVisitor, IArithmeticTerminalGenerator  {
		/// <summary>
		/// A single buffer is shared by every Visit call. One instance must not generate two
		/// expressions at the same time.
		/// </summary>
		private StringBuilder _builder = new StringBuilder();

		/// <summary>
		/// Transforms the specified value into a string.
		/// </summary>
		/// <param name="value">Identifier's value.</param>
		/// <returns>String representation of an identifier.</returns>
		public string IdentifierToString(string value) {
			return value;
		}

		/// <summary>
		/// Transforms the specified value into a string.
		/// </summary>
		/// <param name="value">Number's value.</param>
		/// <returns>String representation of a number.</returns>
		public string NumberToString(decimal value) {
			// The invariant culture always writes '.' as the decimal separator, for example "2.5".
			return value.ToString(CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// Gets the string builder.
        /// </summary>
        /// <value>The builder.</value>
        protected internal StringBuilder Builder {
            get { return this._builder; }
        }

        /// <summary>
        /// Generates the specified expression.
        /// </summary>
        /// <param name="expression">Arithmetic expression.</param>
        /// <returns>Formatted string.</returns>
		public virtual string Generate(IArithmeticExpression expression) {
            // The buffer is cleared first, so each call returns only this expression's text.
            Builder.Clear();
            expression.EnsureNotNull().Accept(this);
            return Builder.ToString();
		}

		/// <summary>
        /// Visits the specific addition expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(IAdditionExpression expression) {
			expression = expression.EnsureNotNull();
			// Output is infix with single spaces around the operator, for example "1 + 2". No
			// parentheses are added for precedence, only those held by sub-expressions.
			expression.Left.Accept(this);
			Builder.Append(" ");
			Builder.Append(expression.AdditionOperator.ToArithmeticString());
			Builder.Append(" ");
			expression.Right.Accept(this);
		}

		/// <summary>
        /// Visits the specific product expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(IProductExpression expression) {
			expression = expression.EnsureNotNull();
			expression.Left.Accept(this);
			Builder.Append(" ");
			Builder.Append(expression.ProductOperator.ToArithmeticString());
			Builder.Append(" ");
			expression.Right.Accept(this);
		}

		/// <summary>
        /// Visits the specific signed expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(ISignedExpression expression) {
			expression = expression.EnsureNotNull();
			// A space separates the sign from its operand, for example "- 3".
			Builder.Append(expression.Sign.ToArithmeticString());
			Builder.Append(" ");
			expression.Operand.Accept(this);
		}

		/// <summary>
        /// Visits the specific numeric constant.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(INumericConstant expression) {
			expression = expression.EnsureNotNull();
			Builder.Append(NumberToString(expression.Value));
		}

		/// <summary>
        /// Visits the specific sub-arithmetic expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(ISubArithmeticExpression expression) {
			expression = expression.EnsureNotNull();
			// Parentheses come only from sub-expression nodes, so the output keeps the grouping
			// the tree records.
			Builder.Append("(");
			expression.ArithmeticExpression.Accept(this);
			Builder.Append(")");
		}

		/// <summary>
        /// Visits the specific parameter reference.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public override void Visit(IParameterReference expression) {
			expression = expression.EnsureNotNull();
			// A parameter is written with inner spaces, for example "[ rate ]".
			Builder.Append("[ ");
			Builder.Append(IdentifierToString(expression.ParameterName));
			Builder.Append(" ");
			Builder.Append("]");
		}

		/// <summary>
        /// Visits the specific custom function call.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public override void Visit(ICustomFunctionCall expression) {
			expression = expression.EnsureNotNull();
			// A call is written as "@ f (1, 2 )", with one space before ')' only after the last
			// argument. With no arguments it is "@ f ()".
			Builder.Append("@ ");
			Builder.Append(IdentifierToString(expression.FunctionName));
			Builder.Append(" ");
			Builder.Append("(");

			for (int i = 0, count = expression.Parameters.Count; i < count; i++) {
				if (i != 0) {
					Builder.Append(", ");
				}

				expression.Parameters[i].Accept(this);

				// The trailing space is added only after the last argument, so calls with
				// arguments end in " )".
				if (i == count-1){
					Builder.Append(" ");
				}
			}
			Builder.Append(")");
		}
	}
}
