namespace Ixriren.Framework.Tools.Expressions {
	using System.Collections.Generic;

	/// <summary>
	/// Additive operators: the operator between the two operands of an addition expression.
	/// </summary>
	public enum AdditionOperator {
		Plus,
		Minus
	}

	/// <summary>
	/// Multiplicative operators: the operator between the two operands of a product expression.
	/// </summary>
	public enum ProductOperator {
		Multiply,
		Divide,
		Modulo
	}

	/// <summary>
	/// Sign of a signed expression.
	/// </summary>
	public enum Sign {
		Plus,
		Minus
	}

	/// <summary>
	/// A node of an arithmetic expression tree, visited by the arithmetic visitors.
	/// </summary>
	public interface IArithmeticExpression {
		void Accept(ArithmeticVisitor visitor);

		T Accept<T>(ArithmeticVisitor<T> visitor);
	}

	/// <summary>
	/// An addition or a subtraction.
	/// </summary>
	public interface IAdditionExpression : IArithmeticExpression {
		IArithmeticExpression Left { get; }

		AdditionOperator AdditionOperator { get; }

		IArithmeticExpression Right { get; }
	}

	/// <summary>
	/// A multiplication, a division or a modulo.
	/// </summary>
	public interface IProductExpression : IArithmeticExpression {
		IArithmeticExpression Left { get; }

		ProductOperator ProductOperator { get; }

		IArithmeticExpression Right { get; }
	}

	/// <summary>
	/// An operand preceded by a sign.
	/// </summary>
	public interface ISignedExpression : IArithmeticExpression {
		Sign Sign { get; }

		IArithmeticExpression Operand { get; }
	}

	/// <summary>
	/// A numeric constant.
	/// </summary>
	public interface INumericConstant : IArithmeticExpression {
		decimal Value { get; }
	}

	/// <summary>
	/// A parenthesized expression.
	/// </summary>
	public interface ISubArithmeticExpression : IArithmeticExpression {
		IArithmeticExpression ArithmeticExpression { get; }
	}

	/// <summary>
	/// A reference to a parameter, written [name].
	/// </summary>
	public interface IParameterReference : IArithmeticExpression {
		string ParameterName { get; }
	}

	/// <summary>
	/// A call of a custom function, written @name(parameters).
	/// </summary>
	public interface ICustomFunctionCall : IArithmeticExpression {
		string FunctionName { get; }

		IList<IArithmeticExpression> Parameters { get; }
	}

	/// <summary>
	/// Writes the terminals of an arithmetic expression as text.
	/// </summary>
	public interface IArithmeticTerminalGenerator {
		string IdentifierToString(string identifier);

		string NumberToString(decimal number);
	}
}
