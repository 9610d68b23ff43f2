namespace Ixriren.Framework.Tools.Expressions {
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Arithmetic visitor on void arithmetic expressions
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code")]
	public abstract class ArithmeticVisitor {
		/// <summary>
		/// Visits the specific addition expression.
		/// </summary>
		/// <param name="expression">Arithmetic expression to visit.</param>
		public abstract void Visit(IAdditionExpression expression);

        /// <summary>
        /// Visits the specific product expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract void Visit(IProductExpression expression);

		/// <summary>
        /// Visits the specific signed expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract void Visit(ISignedExpression expression);

        /// <summary>
        /// Visits the specific numeric constant.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract void Visit(INumericConstant expression);

        /// <summary>
        /// Visits the specific sub-arithmetic expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract void Visit(ISubArithmeticExpression expression);

        /// <summary>
        /// Visits the specific parameter reference.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public abstract void Visit(IParameterReference expression);

        /// <summary>
        /// Visits the specific custom function call.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public abstract void Visit(ICustomFunctionCall expression);
	}

	/// <summary>
	/// Arithmetic visitor on arithmetic expressions with type argument
	/// </summary>
	/// <typeparam name="T">Expected transformation type</typeparam>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code")]
	public abstract class ArithmeticVisitor<T> {
		/// <summary>
		/// Visits the specific addition expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract T Visit(IAdditionExpression expression);

        /// <summary>
        /// Visits the specific product expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract T Visit(IProductExpression expression);

		/// <summary>
        /// Visits the specific signed expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract T Visit(ISignedExpression expression);

        /// <summary>
        /// Visits the specific numeric constant.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract T Visit(INumericConstant expression);

        /// <summary>
        /// Visits the specific sub-arithmetic expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public abstract T Visit(ISubArithmeticExpression expression);

        /// <summary>
        /// Visits the specific parameter reference.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public abstract T Visit(IParameterReference expression);

        /// <summary>
        /// Visits the specific custom function call.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public abstract T Visit(ICustomFunctionCall expression);
	}

	/// <summary>
	/// Arithmetic visitor on void arithmetic expressions with default behavior
	/// </summary>
	/// <remarks>
	/// The default behavior does <c>NOT</c> transform the expression. Just visits internal nodes.
	/// </remarks>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design")]
	public abstract class DefaultArithmeticVisitor : ArithmeticVisitor {
		/// <summary>
        /// Visits the specific addition expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(IAdditionExpression expression) {
			// Children are visited left before right, the same order in which the generator writes
			// them.
			expression = expression.EnsureNotNull();
			expression.Left.Accept(this);
			expression.Right.Accept(this);
		}

        /// <summary>
        /// Visits the specific product expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(IProductExpression expression) {
			// Children are visited left before right.
			expression = expression.EnsureNotNull();
			expression.Left.Accept(this);
			expression.Right.Accept(this);
		}

		/// <summary>
        /// Visits the specific signed expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(ISignedExpression expression) {
			expression = expression.EnsureNotNull();
			// Only the operand is visited. The sign is not looked at.
			expression.Operand.Accept(this);
		}

        /// <summary>
        /// Visits the specific numeric constant.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(INumericConstant expression) {
			// Constants are leaves, so the only work here is the non-null check.
			expression = expression.EnsureNotNull();
		}

        /// <summary>
        /// Visits the specific sub-arithmetic expression.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(ISubArithmeticExpression expression) {
			expression = expression.EnsureNotNull();
			// The grouping itself is ignored and only the inner expression is visited.
			expression.ArithmeticExpression.Accept(this);
		}

        /// <summary>
        /// Visits the specific parameter reference.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
		public override void Visit(IParameterReference expression) {
			// Parameter references are leaves, so the only work here is the non-null check.
			expression = expression.EnsureNotNull();
		}

        /// <summary>
        /// Visits the specific custom function call.
		/// </summary>
        /// <param name="expression">Arithmetic expression to visit.</param>
        public override void Visit(ICustomFunctionCall expression) {
			expression = expression.EnsureNotNull();
			// Arguments are visited in list order. A call with no arguments visits nothing.
			foreach (var parameter in expression.Parameters) {
				parameter.Accept(this);
			}
		}
	}

}
