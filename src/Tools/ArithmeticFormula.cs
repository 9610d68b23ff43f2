/*
 * Turns formula text into a compiled decimal function. Parse runs ArithmeticParser, then the
 * constructor walks the resulting tree twice. ParameterExtractor first collects the variable
 * names, and those names become the lambda's decimal parameters. ArithmeticFormulaConverter then
 * rebuilds the tree as a LINQ expression, binding variables and function calls by name without
 * regard to case. The lambda is compiled once, and Evaluate feeds caller-supplied values into it
 * by parameter name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Ixriren.Framework.Tools.Ast;
using Ixriren.Framework.Tools.Expressions;

namespace Ixriren.Framework.Tools
{
    /// <summary>
    /// Represents a parsed formula
    /// </summary>
    public class ArithmeticFormula
    {
        /// <summary>
        /// Built once in the constructor from LambdaExpression, so each Evaluate call only invokes
        /// it.
        /// </summary>
        private readonly Delegate Compiled;
        
        /// <summary>
        /// Gets the required parameter names.
        /// </summary>
        /// <value>The required parameter names.</value>
        public IEnumerable<string> RequiredParameterNames { get; private set; }
        
        /// <summary>
        /// Gets the arithmetic expression.
        /// </summary>
        /// <value>The arithmetic expression.</value>
        public IArithmeticExpression ArithmeticExpression { get; private set; }
        
        /// <summary>
        /// Gets the Lambda expression from the arithmetic expression.
        /// </summary>
        /// <value>The lambda expression.</value>
        public LambdaExpression LambdaExpression { get; private set; }

        internal ArithmeticFormula(IArithmeticExpression expression, params Type[] libraries)
        {
            ArithmeticExpression = expression;
            // Names come out in first-appearance order with case-insensitive de-duplication; this order
            // fixes the lambda's parameter order.
            RequiredParameterNames = ParameterExtractor.ExtractParameterNames(ArithmeticExpression);
            // Every variable is typed decimal, so the whole tree is built over decimal values.
            var parameters = RequiredParameterNames.Select(p => Expression.Parameter(typeof(decimal), p)).ToList();
            // Only public static methods from the given libraries and System.Math whose return
            // type and parameters are all decimal can be called; for example Math.Max(decimal,
            // decimal) is kept while Math.Round(decimal, int) is dropped.
            var functions = libraries
                .Union(new Type[] { typeof(System.Math) })
                .Distinct()
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => m.ReturnType == typeof(decimal) && m.GetParameters().All(p => p.ParameterType == typeof(decimal)));
            // Throws the framework ArithmeticException when a name cannot be bound, so
            // construction fails before anything is compiled.
            var expr = ArithmeticFormulaConverter.Convert(expression, parameters, functions);
            // Parameter order here is the extraction order, which Evaluate relies on to line
            // values up with the delegate's arguments.
            LambdaExpression = Expression.Lambda(expr, parameters);

            Compiled = LambdaExpression.Compile();
        }
        
        /// <summary>
        /// Parses the specified formula.
        /// </summary>
        /// <param name="formula">The formula.</param>
        /// <param name="libraries">The libraries.</param>
        /// <returns></returns>
        public static ArithmeticFormula Parse(string formula, params Type[] libraries)
        {
            var arithmeticParser = new ArithmeticParser();
            var result = default(IArithmeticExpression);
            // A formula the parser rejects never reaches the constructor; the caller gets an
            // ArgumentException naming the formula argument instead.
            if (arithmeticParser.TryParse(formula, out result))
            {
                return new ArithmeticFormula(result, libraries);
            }
            else
            {
                throw new System.ArgumentException("Formule incorrecte", "formula");
            }
        }

        /// <summary>
        /// Evaluates the underlying LambdaExpression with the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public decimal Evaluate(IDictionary<string, decimal> parameters)
        {
            // Values are looked up by each parameter's name as first spelled in the formula, using
            // the caller dictionary's own comparer; for "Rate * 2" the dictionary needs a "Rate"
            // key, and with {"Rate": 3} the result is 6. Extra keys are ignored, and a missing one
            // makes the indexer throw before the delegate runs.
            var parameterValues = LambdaExpression.Parameters.Select(p => (object)parameters[p.Name]).ToArray();
            try
            {
                return (decimal)Compiled.DynamicInvoke(parameterValues);
            }
            catch (TargetInvocationException ex)
            {
                // DynamicInvoke wraps anything the formula throws, such as a DivideByZeroException
                // from decimal division by zero, so the wrapper is removed and the inner exception
                // is rethrown.
                throw ex.InnerException;
            }
        }

        #region - ArithmeticFormulaConverter - 
        /// <summary>
        /// Class ArithmeticFormulaConverter.
        /// </summary>
        private class ArithmeticFormulaConverter : ArithmeticVisitor<Expression>
        {
            /// <summary>
            /// Case-insensitive lookup, so "Rate" and "rate" in one formula bind to the same
            /// parameter.
            /// </summary>
            private IDictionary<string, ParameterExpression> Parameters { get; set; }
            /// <summary>
            /// A lookup groups every overload under one name, so a call such as "max" sees all Max
            /// methods that passed the signature filter.
            /// </summary>
            private ILookup<string, MethodInfo> Functions { get; set; }

            public static Expression Convert(IArithmeticExpression expression, IEnumerable<ParameterExpression> parameters, IEnumerable<MethodInfo> functions)
            {
                return expression.Accept(new ArithmeticFormulaConverter(parameters, functions));
            }

            private ArithmeticFormulaConverter(IEnumerable<ParameterExpression> parameters, IEnumerable<MethodInfo> functions)
            {
                // ToDictionary throws on keys that clash under the ignore-case comparer; this
                // succeeds because ParameterExtractor already dropped names that differ only in
                // case.
                this.Parameters = parameters.Distinct().ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
                this.Functions = functions.ToLookup(m => m.Name, StringComparer.OrdinalIgnoreCase);
            }

            public override Expression Visit(INumericConstant expression)
            {
                expression = expression.EnsureNotNull();
                return Expression.Constant(expression.Value);
            }

            public override Expression Visit(IAdditionExpression expression)
            {
                expression = expression.EnsureNotNull();
                switch (expression.AdditionOperator)
                {
                    case AdditionOperator.Plus:
                        // Each side is converted recursively, left before right, so errors in the
                        // left operand are reported first.
                        return Expression.Add(expression.Left.Accept(this), expression.Right.Accept(this));
                    case AdditionOperator.Minus:
                        return Expression.Subtract(expression.Left.Accept(this), expression.Right.Accept(this));
                    default:
                        throw new System.NotSupportedException();
                }
            }

            public override Expression Visit(IProductExpression expression)
            {
                expression = expression.EnsureNotNull();
                switch (expression.ProductOperator)
                {
                    case ProductOperator.Multiply:
                        return Expression.Multiply(expression.Left.Accept(this), expression.Right.Accept(this));
                    case ProductOperator.Divide:
                        return Expression.Divide(expression.Left.Accept(this), expression.Right.Accept(this));
                    case ProductOperator.Modulo:
                        // Modulo on decimals keeps the sign of the left operand, as the C# %
                        // operator does.
                        return Expression.Modulo(expression.Left.Accept(this), expression.Right.Accept(this));
                    default:
                        throw new System.NotSupportedException();
                }
            }

            public override Expression Visit(ISignedExpression expression)
            {
                expression = expression.EnsureNotNull();
                switch (expression.Sign)
                {
                    case Sign.Plus:
                        return Expression.UnaryPlus(expression.Operand.Accept(this));
                    case Sign.Minus:
                        return Expression.Negate(expression.Operand.Accept(this));
                    default:
                        throw new System.NotSupportedException();
                }
            }

            public override Expression Visit(ISubArithmeticExpression expression)
            {
                expression = expression.EnsureNotNull();
                // Grouping is already encoded in the tree's shape, so a parenthesised
                // sub-expression adds no node and converts straight to its inner expression.
                return expression.ArithmeticExpression.Accept(this);
            }

            public override Expression Visit(IParameterReference expression)
            {
                expression = expression.EnsureNotNull();
                var parameter = default(ParameterExpression);
                if (Parameters.TryGetValue(expression.ParameterName, out parameter) && parameter != null)
                {
                    return parameter;
                }
                else
                {
                    // Reached for a variable name that has no entry in the parameter map.
                    throw ArithmeticException.Create_UndefinedVariable(expression.ParameterName);
                }
            }

            public override Expression Visit(ICustomFunctionCall expression)
            {
                expression = expression.EnsureNotNull();
                // Arguments are converted before the function is looked up, so an undefined
                // variable inside the arguments is reported ahead of an unknown function name.
                var parameters = expression.Parameters.Select(p => p.Accept(this)).ToList();
                // Overloads are told apart only by argument count, since every accepted parameter
                // is decimal. When several methods match, the first in library order wins, with
                // System.Math last. For example "max(a, b)" binds Math.Max(decimal, decimal),
                // while "max(a)" finds no one-argument Max.
                var function = Functions[expression.FunctionName].FirstOrDefault(f => f.GetParameters().Count() == parameters.Count);
                if (function != null)
                {
                    return Expression.Call(function, parameters);
                }
                else
                {
                    // Also thrown when the name exists but no overload takes the given number of
                    // arguments.
                    throw ArithmeticException.Create_UndefinedFunction(expression.FunctionName);
                }
            }
        }
        #endregion

        #region - ParameterExtractor -
        /// <summary>
        /// Only the parameter-reference visit is overridden; every other node type is left to the
        /// base visitor.
        /// </summary>
        private class ParameterExtractor : DefaultArithmeticVisitor
        {
            public static IEnumerable<string> ExtractParameterNames(IArithmeticExpression expression)
            {
                var extractor = new ParameterExtractor();
                expression.Accept(extractor);
                // The list is returned as is, so its order is the order in which references were
                // first visited.
                return extractor.Parameters;
            }

            /// <summary>
            /// A list rather than a set, so the first-appearance order that fixes the lambda's
            /// parameter order is kept.
            /// </summary>
            private IList<string> Parameters = new List<string>();

            private ParameterExtractor() { }

            private void AddParameter(string name)
            {
                // Contains ignores case, so "X" and "x" are added once, under the first spelling.
                if (!Parameters.Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    Parameters.Add(name);
                }
            }

            public override void Visit(IParameterReference expression)
            {
                expression = expression.EnsureNotNull();
                AddParameter(expression.ParameterName);
            }
        }
        #endregion
    } // class
}
