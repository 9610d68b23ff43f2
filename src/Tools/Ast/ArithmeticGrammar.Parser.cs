/*
 * Turns a formula string into an arithmetic expression tree, with one grammar and language data
 * built once and shared by every parser instance. TryParse returns false on empty input, syntax
 * errors, a missing root, or a root whose AST node is not an expression, and traces each syntax
 * error when listeners exist.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Tools.Expressions;
using Irony.Parsing;

namespace Ixriren.Framework.Tools.Ast {
    public class ArithmeticParser : Parser {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private static readonly ArithmeticGrammar ArithmeticGrammar = new ArithmeticGrammar();
        private static readonly LanguageData ArithmeticLanguageData = new LanguageData(ArithmeticGrammar);

        public ArithmeticParser() : base(ArithmeticLanguageData) { }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Ixriren.Framework.Diagnostics.CbpTrace.TraceError(System.String)", Justification = "Traces")]
        public bool TryParse(string formula, out IArithmeticExpression arithmeticExpression) {
            // Set first so that every false return leaves the out value null.
            arithmeticExpression = null;
            if (formula == null || formula.Length == 0) {
                return false;
            }

            ParseTree parseTree = Parse(formula);
            if (parseTree == null) {
                return false;
            }

            if (parseTree.HasErrors()) {
                if (Trace.Listeners.Count > 0) {
                    foreach (Irony.LogMessage message in parseTree.ParserMessages) {
                        Trace.TraceError("Arithmetic parse error at " + message.Location + " : " + message.Message);
                    }
                }
                return false;
            }

            if (parseTree.Root == null) {
                return false;
            }

            // The AST node exists because the grammar sets CreateAst; a failed cast also yields
            // false.
            arithmeticExpression = parseTree.Root.AstNode as IArithmeticExpression;
            return arithmeticExpression != null;
        }
    }
}
