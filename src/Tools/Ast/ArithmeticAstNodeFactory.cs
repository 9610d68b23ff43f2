/*
 * Turns Irony parse-tree nodes for arithmetic expressions into typed AST nodes that expose the
 * expression interfaces used by the arithmetic visitors. The static factory holds one
 * AstNodeCreator delegate per node kind, and each delegate creates a fresh node and runs its Init
 * with the parsing context and parse-tree node. Each Init first runs the Irony base
 * initialization. It then reads its parse-tree children by fixed position, attaches them through
 * AddChild under a role name, and copies operator, sign, number or name values into typed
 * properties. The Accept methods dispatch to the visitor overload for the node's own interface,
 * which is how rebuilders and other visitors walk the finished tree.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ixriren.Framework.Tools.Expressions;
using Irony.Ast;
using Irony.Parsing;

namespace Ixriren.Framework.Tools.Ast
{
    using Irony.Parsing;

    /// <summary>
    /// Holds one creator delegate per node kind; each call builds a new node, so no node instance
    /// is shared between parse-tree nodes.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Generated code")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code")]
    internal static class ArithmeticAstNodeFactory
    {
        /// <summary>
        /// Every lambda follows the same pattern of construct then Init, and Init reads children by
        /// position, so a creator only works on parse-tree nodes shaped as that node's Init
        /// expects.
        /// </summary>
        public static AstNodeCreator AdditionExpression = (context, treeNode) => new AdditionExpressionNode().Init(context, treeNode);
        public static AstNodeCreator AdditionOperator = (context, treeNode) => new AdditionOperatorNode().Init(context, treeNode);
        public static AstNodeCreator ProductExpression = (context, treeNode) => new ProductExpressionNode().Init(context, treeNode);
        public static AstNodeCreator ProductOperator = (context, treeNode) => new ProductOperatorNode().Init(context, treeNode);
        public static AstNodeCreator SignedExpression = (context, treeNode) => new SignedExpressionNode().Init(context, treeNode);
        public static AstNodeCreator Sign = (context, treeNode) => new SignNode().Init(context, treeNode);
        public static AstNodeCreator NumericConstant = (context, treeNode) => new NumericConstantNode().Init(context, treeNode);
        public static AstNodeCreator SubArithmeticExpression = (context, treeNode) => new SubArithmeticExpressionNode().Init(context, treeNode);
        public static AstNodeCreator ParameterReference = (context, treeNode) => new ParameterReferenceNode().Init(context, treeNode);
        public static AstNodeCreator CustomFunctionCall = (context, treeNode) => new CustomFunctionCallNode().Init(context, treeNode);
        /// <summary>
        /// Creates the container node whose children CustomFunctionCallNode later filters into its
        /// argument list.
        /// </summary>
        public static AstNodeCreator Parameters = (context, treeNode) => new ParametersNode().Init(context, treeNode);
    }

    /// <summary>
    /// Binary node: child positions 0, 1 and 2 hold the left operand, the operator and the right
    /// operand.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class AdditionExpressionNode : Irony.Interpreter.Ast.AstNode, IAdditionExpression
    {
        /// <summary>
        /// Null when the left child's AST node does not implement IArithmeticExpression, because it
        /// is read with as rather than a cast.
        /// </summary>
        public IArithmeticExpression Left { get; private set; }
        public AdditionOperator AdditionOperator { get; private set; }
        public IArithmeticExpression Right { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            // Runs before the AddChild calls so the Irony base state is set up before children are
            // attached; AsString is assigned last, so it replaces whatever the base set.
            base.Init(context, treeNode);
            // AddChild records each child under its role name, so the Irony child list ends up in
            // the order Left, AdditionOperator, Right.
            Left = AddChild("Left", treeNode.ChildNodes[0]) as IArithmeticExpression;
            // The operator child is cast directly, so a child of any other type throws
            // InvalidCastException instead of giving null like the operands; only its parsed Value
            // is kept, not the node.
            AdditionOperator = ((AdditionOperatorNode)AddChild("AdditionOperator", treeNode.ChildNodes[1])).Value;
            Right = AddChild("Right", treeNode.ChildNodes[2]) as IArithmeticExpression;
            AsString = "AdditionExpression";
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            // Passing this picks, at compile time, the visitor overload for IAdditionExpression; a
            // null visitor throws ArgumentNullException from EnsureNotNull.
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            // Same dispatch as the void overload, but it returns what the visitor produces, such
            // as a rebuilt expression from DefaultArithmeticRebuilder.
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    /// <summary>
    /// Holds only the parsed operator; the enclosing expression node copies Value and keeps no
    /// property pointing at this node.
    /// </summary>
    internal sealed class AdditionOperatorNode : Irony.Interpreter.Ast.AstNode
    {
        public AdditionOperator Value { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Takes the text of the first token under the first child and upper-cases it with the
            // invariant culture, so the parser gets one case form whatever casing the source used.
            Value = AdditionOperatorHelper.Parse(treeNode.ChildNodes[0].FindTokenAndGetText().ToUpperInvariant());
            AsString = Value.ToString();
        }
    }

    /// <summary>
    /// Same layout as the addition node: left operand, operator and right operand at positions 0 to
    /// 2.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class ProductExpressionNode : Irony.Interpreter.Ast.AstNode, IProductExpression
    {
        public IArithmeticExpression Left { get; private set; }
        public ProductOperator ProductOperator { get; private set; }
        public IArithmeticExpression Right { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            Left = AddChild("Left", treeNode.ChildNodes[0]) as IArithmeticExpression;
            ProductOperator = ((ProductOperatorNode)AddChild("ProductOperator", treeNode.ChildNodes[1])).Value;
            Right = AddChild("Right", treeNode.ChildNodes[2]) as IArithmeticExpression;
            AsString = "ProductExpression";
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    internal sealed class ProductOperatorNode : Irony.Interpreter.Ast.AstNode
    {
        public ProductOperator Value { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Same token lookup and invariant upper-casing as for addition operators, handed to
            // ProductOperatorHelper.Parse.
            Value = ProductOperatorHelper.Parse(treeNode.ChildNodes[0].FindTokenAndGetText().ToUpperInvariant());
            AsString = Value.ToString();
        }
    }

    /// <summary>
    /// Unary node: position 0 holds the sign and position 1 the operand.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class SignedExpressionNode : Irony.Interpreter.Ast.AstNode, ISignedExpression
    {
        public Sign Sign { get; private set; }
        public IArithmeticExpression Operand { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // The sign child must be a SignNode or the cast throws; the operand uses as and
            // becomes null for a non-arithmetic child.
            Sign = ((SignNode)AddChild("Sign", treeNode.ChildNodes[0])).Value;
            Operand = AddChild("Operand", treeNode.ChildNodes[1]) as IArithmeticExpression;
            AsString = "SignedExpression";
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    internal sealed class SignNode : Irony.Interpreter.Ast.AstNode
    {
        public Sign Value { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            Value = SignHelper.Parse(treeNode.ChildNodes[0].FindTokenAndGetText().ToUpperInvariant());
            AsString = Value.ToString();
        }
    }

    /// <summary>
    /// Leaf node whose single read child is the number token.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class NumericConstantNode : Irony.Interpreter.Ast.AstNode, INumericConstant
    {
        public decimal Value { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Unboxing succeeds only when the token's boxed value is exactly a decimal; a boxed
            // int or double throws InvalidCastException.
            Value = (decimal)treeNode.ChildNodes[0].Token.Value;
            // Decimal concatenation uses the current culture, so 1.5 can show as "NumericConstant
            // 1,5" under a culture with a comma separator.
            AsString = "NumericConstant " + Value;
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    /// <summary>
    /// Wraps the one inner expression taken from the first child; no other child is attached.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class SubArithmeticExpressionNode : Irony.Interpreter.Ast.AstNode, ISubArithmeticExpression
    {
        public IArithmeticExpression ArithmeticExpression { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            ArithmeticExpression = AddChild("ArithmeticExpression", treeNode.ChildNodes[0]) as IArithmeticExpression;
            AsString = "SubArithmeticExpression";
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    /// <summary>
    /// Leaf whose name comes from the second child's token; the first child is neither read nor
    /// attached.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class ParameterReferenceNode : Irony.Interpreter.Ast.AstNode, IParameterReference
    {
        public string ParameterName { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // The token value must be a string or the cast throws; a null value stays null.
            ParameterName = (string)treeNode.ChildNodes[1].Token.Value;
            AsString = "ParameterReference " + ParameterName;
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    /// <summary>
    /// Call node: the name comes from position 1 and the arguments from the parameters node at
    /// position 2; position 0 is not read.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class CustomFunctionCallNode : Irony.Interpreter.Ast.AstNode, ICustomFunctionCall
    {
        public System.Collections.Generic.IList<IArithmeticExpression> Parameters { get; private set; }
        public string FunctionName { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            FunctionName = (string)treeNode.ChildNodes[1].Token.Value;
            // Attaches the ParametersNode, then copies those of its children that implement
            // IArithmeticExpression into a new list in source order. Other children are dropped
            // without error, so three children with one non-arithmetic child give two parameters.
            Parameters = new System.Collections.Generic.List<IArithmeticExpression>(AddChild("Parameters", treeNode.ChildNodes[2]).ChildNodes.OfType<IArithmeticExpression>());
            AsString = "CustomFunctionCall " + FunctionName;
        }

        [ExcludeFromCodeCoverage]
        public void Accept(ArithmeticVisitor visitor)
        {
            visitor.EnsureNotNull().Visit(this);
        }

        [ExcludeFromCodeCoverage]
        public T Accept<T>(ArithmeticVisitor<T> visitor)
        {
            return visitor.EnsureNotNull().Visit(this);
        }
    }

    /// <summary>
    /// Container for call arguments; it is not an IArithmeticExpression and is only read through
    /// its children.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Grammar semantic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Grammar semantic")]
    internal sealed class ParametersNode : Irony.Interpreter.Ast.AstNode
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Done in base call")]
        public override void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Attaches every parse child in order under the same role with no filtering; the
            // filtering happens in CustomFunctionCallNode.
            treeNode.ChildNodes.ForEach(n => AddChild("ArithmeticExpression", n));
            AsString = "Parameters";
        }
    }
}
