/*
 * Defines the formula syntax for the Irony parser and, through node factories, the tree it builds:
 * sums and differences of products, and products, quotients and remainders of terms that may carry
 * one sign. A term is a number, a bracketed parameter name, a parenthesised expression or an
 * @-prefixed function call with arguments. Transient nonterminals only choose between alternatives
 * and are replaced by their child in the tree.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Irony.Parsing;

namespace Ixriren.Framework.Tools.Ast
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code")]
	[Language("Arithmetic", "1.0", "Grammaire de formules arithmétique")]
	public class ArithmeticGrammar : Grammar
	{
		/// <summary>
		/// Number and Identifier stay null until BeginInitialize, which the constructor runs before
		/// any rule uses them.
		/// </summary>
		private NumberLiteral Number;

		private IdentifierTerminal Identifier;

		private NonTerminal ArithmeticExpression = new NonTerminal("ArithmeticExpression");

		private NonTerminal AdditionExpression = new NonTerminal("AdditionExpression", ArithmeticAstNodeFactory.AdditionExpression);

		private NonTerminal AdditionExpressionLeft = new NonTerminal("AdditionExpressionLeft");

		private NonTerminal AdditionOperator = new NonTerminal("AdditionOperator", ArithmeticAstNodeFactory.AdditionOperator);

		private NonTerminal ProductExpression = new NonTerminal("ProductExpression", ArithmeticAstNodeFactory.ProductExpression);

		private NonTerminal ProductExpressionLeft = new NonTerminal("ProductExpressionLeft");

		private NonTerminal ProductOperator = new NonTerminal("ProductOperator", ArithmeticAstNodeFactory.ProductOperator);

		private NonTerminal SignedExpression = new NonTerminal("SignedExpression", ArithmeticAstNodeFactory.SignedExpression);

		private NonTerminal Sign = new NonTerminal("Sign", ArithmeticAstNodeFactory.Sign);

		private NonTerminal NumericExpression = new NonTerminal("NumericExpression");

		private NonTerminal NumericConstant = new NonTerminal("NumericConstant", ArithmeticAstNodeFactory.NumericConstant);

		private NonTerminal SubArithmeticExpression = new NonTerminal("SubArithmeticExpression", ArithmeticAstNodeFactory.SubArithmeticExpression);

		private NonTerminal ParameterReference = new NonTerminal("ParameterReference", ArithmeticAstNodeFactory.ParameterReference);

		private NonTerminal CustomFunctionCall = new NonTerminal("CustomFunctionCall", ArithmeticAstNodeFactory.CustomFunctionCall);

		private NonTerminal Parameters = new NonTerminal("Parameters", ArithmeticAstNodeFactory.Parameters);
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Irony.Parsing.Grammar.ToTerm(System.String)", Justification = "Constant grammar term")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Generated code")]
		public ArithmeticGrammar(): base(false)
		{
			BeginInitialize();
			ArithmeticExpression.Rule =  AdditionExpression | AdditionExpressionLeft;
			base.MarkTransient(ArithmeticExpression);
			// The left operand is the whole preceding expression, so "a - b - c" parses as "(a -
			// b) - c"; operators chain to the left.
			AdditionExpression.Rule = ArithmeticExpression + AdditionOperator + AdditionExpressionLeft;
			// A sum's right operand is a product or a single term, so * / % bind tighter than +
			// and -: "1 + 2 * 3" parses as 1 + (2 * 3).
			AdditionExpressionLeft.Rule =  ProductExpression | ProductExpressionLeft;
			base.MarkTransient(AdditionExpressionLeft);
			// The same tokens also form Sign, told apart by position: the grammar accepts "2 - -3"
			// with the second minus as a Sign.
			AdditionOperator.Rule =  ToTerm("+") | ToTerm("-");
			// The left side is AdditionExpressionLeft, so a product chains to the left too: "a /
			// b / c" parses as "(a / b) / c".
			ProductExpression.Rule = AdditionExpressionLeft + ProductOperator + ProductExpressionLeft;
			// Only one sign per term: "-2 * 3" is (-2) * 3, and "--2" does not match.
			ProductExpressionLeft.Rule =  SignedExpression | NumericExpression;
			base.MarkTransient(ProductExpressionLeft);
			ProductOperator.Rule =  ToTerm("*") | ToTerm("/") | ToTerm("%");
			SignedExpression.Rule = Sign + NumericExpression;
			Sign.Rule =  ToTerm("+") | ToTerm("-");
			NumericExpression.Rule =  ParameterReference | NumericConstant | SubArithmeticExpression | CustomFunctionCall;
			base.MarkTransient(NumericExpression);
			NumericConstant.Rule = Number;
			SubArithmeticExpression.Rule = ToTerm("(") + ArithmeticExpression + ToTerm(")");
			ParameterReference.Rule = ToTerm("[") + Identifier + ToTerm("]");
			// A call needs at least one argument, since Parameters is a comma-separated list of
			// one or more expressions, so "@f()" does not match.
			CustomFunctionCall.Rule = ToTerm("@") + Identifier + ToTerm("(") + Parameters + ToTerm(")");
			Parameters.Rule = MakePlusRule(Parameters, ToTerm(","), ArithmeticExpression);
			// Node children then hold no commas or parentheses; "[", "]" and "@" are not listed
			// and stay.
			base.MarkPunctuation(new string[]{",", "(", ")"});
			EndInitialize();
			LanguageFlags = LanguageFlags.CreateAst;
		}
		private BnfExpression MakeOptional(BnfExpression expression)
		{
			return expression | Empty;
		}
		private void BeginInitialize()
		{
			// Beyond the default identifier characters, ' and ° may appear in a name and $ may
			// begin one.
			Identifier = new IdentifierTerminal("Identifier", "'°", "$");
			// Accepts numbers such as ".5" and "5.".
			Number = new NumberLiteral("Number", NumberOptions.AllowStartEndDot);
			Number.DefaultFloatType = TypeCode.Decimal;
			// The nodes read the token values of these terminals: they get no AST node of their own.
			Identifier.SetFlag(TermFlags.NoAstNode);
			Number.SetFlag(TermFlags.NoAstNode);
			// Integers parse as decimal too, so every constant is a decimal, matching the decimal
			// NumericConstant value.
			Number.DefaultIntTypes = new[] { TypeCode.Decimal };
		}
		private void EndInitialize()
		{
			Root = ArithmeticExpression;
		}
	}
}
