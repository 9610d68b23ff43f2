/*
 * Tests ArithmeticFormula: operator precedence and left grouping, bracketed parameters matched
 * without regard to case, and @ functions taken from the built-ins or from the static methods of a
 * given type. It also checks the rejection of bad syntax and the errors for undefined functions.
 * Generated text is parsed back to check that values and grouping survive, and a rebuilder
 * subclass and an inspector check node replacement and the visit callbacks.
 */
using System;
using System.Collections.Generic;
using Ixriren.Framework.Tools;
using Ixriren.Framework.Tools.Analysis;
using Ixriren.Framework.Tools.Expressions;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class ArithmeticTests
    {
        public static class Library
        {
            public static decimal Twice(decimal value)
            {
                return value * 2;
            }
        }

        private static decimal Evaluate(string formula, decimal x = 0)
        {
            return ArithmeticFormula.Parse(formula, typeof(Library)).Evaluate(new Dictionary<string, decimal> { { "x", x } });
        }

        [Fact]
        public void ParseThenEvaluateWithParametersAndFunctions()
        {
            var formula = ArithmeticFormula.Parse("(1+2)*[x] + @Max(1,7)+@Abs(-3) + @Twice([x])", typeof(Library));
            Assert.Equal(new[] { "x" }, formula.RequiredParameterNames);
            // With x = 4: (1+2)*4 = 12, Max(1,7) + Abs(-3) = 10, Twice(4) = 8, so 30 in all.
            Assert.Equal(4m * 3 + 10 + 8, formula.Evaluate(new Dictionary<string, decimal> { { "x", 4 } }));
            // [X] resolves to the same x: 4 + 4 = 8.
            Assert.Equal(8m, Evaluate("[x] + [X]", 4));
        }

        /// <summary>
        /// Left grouping: 10-4-3 is (10-4)-3 = 3, not 9, and 8/4/2 is 1, not 4.
        /// </summary>
        [Theory]
        [InlineData("1+2*3", 7)]
        [InlineData("10 - 4 - 3", 3)]
        [InlineData("8 / 4 / 2", 1)]
        [InlineData("7 % 4", 3)]
        [InlineData("-5 + 1.5e3", 1495)]
        [InlineData(".5 * 4", 2)]
        public void OperatorsOfOneLevelGroupToTheLeft(string formula, decimal expected)
        {
            Assert.Equal(expected, Evaluate(formula));
        }

        [Theory]
        [InlineData("1 +")]
        [InlineData("@Max()")]
        [InlineData("--5")]
        [InlineData("")]
        public void SyntaxErrorsAreRejected(string formula)
        {
            // Syntax errors give ArgumentException, while undefined functions give a CbpException.
            Assert.Throws<ArgumentException>(() => ArithmeticFormula.Parse(formula));
        }

        [Theory]
        [InlineData("@Unknown(1)", "CBP50095")]
        [InlineData("@Max(1)", "CBP50095")]
        public void UndefinedFunctionsThrowArithmeticExceptions(string formula, string id)
        {
            var error = Assert.ThrowsAny<CbpException>(() => ArithmeticFormula.Parse(formula));
            Assert.Equal(id, error.CbpErrorId);
            // Substring(1, 3) takes the start of the function name, "Unk" or "Max", which the
            // cause must contain; a wrong argument count also counts as undefined.
            Assert.Contains(formula.Substring(1, 3), error.Cause);
        }

        [Fact]
        public void GeneratedTextParsesBackToTheSameValue()
        {
            var formula = ArithmeticFormula.Parse("-(1.5+[x])*@Max(2,[x]) - 3 % 2");
            var text = new ArithmeticGenerator().Generate(formula.ArithmeticExpression);
            // The generator puts spaces between tokens and keeps the parentheses.
            Assert.Equal("- (1.5 + [ x ]) * @ Max (2, [ x ] ) - 3 % 2", text);
            // With x = 3: -(4.5)*3 - 1 = -14.5 both ways.
            Assert.Equal(Evaluate("-(1.5+[x])*@Max(2,[x]) - 3 % 2", 3), Evaluate(text, 3));
        }

        [Theory]
        [InlineData("10-(4-[x])", 9)]
        [InlineData("(10-4)-[x]", 3)]
        public void GeneratedTextKeepsTheGrouping(string formula, decimal expected)
        {
            var text = new ArithmeticGenerator().Generate(ArithmeticFormula.Parse(formula).ArithmeticExpression);
            // With x = 3: 10-(4-3) = 9 keeps its parentheses, and (10-4)-3 = 3.
            Assert.Equal(expected, Evaluate(text, 3));
        }

        /// <summary>
        /// Replaces every parameter reference with the constant 10 and counts the rebuild
        /// notifications.
        /// </summary>
        private class ParameterToConstant : DefaultArithmeticRebuilder
        {
            public int Rebuilt;

            public override IArithmeticExpression Visit(IParameterReference expression)
            {
                return new NumericConstant(10);
            }

            protected override void OnArithmeticExpressionRebuilt(IArithmeticExpression originalValue, IArithmeticExpression newValue)
            {
                Rebuilt++;
            }
        }

        [Fact]
        public void RebuilderReplacesNodesAndInspectorsWatchTheVisit()
        {
            var expression = ArithmeticFormula.Parse("2 * ([x] + 1) + @Max([x], 3)").ArithmeticExpression;
            var rebuilder = new ParameterToConstant();
            var rebuilt = expression.Accept(rebuilder);
            // Five notifications for two parameter references: nodes above a replaced one are
            // reported as rebuilt too.
            Assert.Equal(5, rebuilder.Rebuilt);

            int before = 0, after = 0;
            // Before and After each run once, around the whole visit.
            var inspector = new ArithmeticExpressionInspector(rebuilt) { Before = () => before++, After = () => after++ };
            var text = new ArithmeticGenerator().Generate(inspector);
            Assert.Equal(1, before);
            Assert.Equal(1, after);
            Assert.Equal("2 * (10 + 1) + @ Max (10, 3 )", text);
            // 2*(10+1) + Max(10,3) = 22 + 10 = 32, with no parameters left to bind.
            Assert.Equal(32m, ArithmeticFormula.Parse(text).Evaluate(new Dictionary<string, decimal>()));
        }
    }
}
