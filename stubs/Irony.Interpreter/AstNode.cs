// Stand-in for Irony.Interpreter.Ast.AstNode (Irony's interpreter assembly, not served for
// Irony 1.5.3): only the members the arithmetic grammar's AST nodes call.
using System.Collections.Generic;
using Irony.Ast;
using Irony.Parsing;

namespace Irony.Interpreter.Ast
{
    /// <summary>
    /// Base of the AST nodes built from an Irony parse tree.
    /// </summary>
    public class AstNode : IAstNodeInit
    {
        private readonly List<AstNode> _childNodes = new List<AstNode>();

        public AstNode Parent { get; set; }

        public string Role { get; set; }

        public BnfTerm Term { get; private set; }

        public SourceSpan Span { get; private set; }

        public string AsString { get; protected set; }

        public List<AstNode> ChildNodes
        {
            get { return _childNodes; }
        }

        /// <summary>
        /// Called by Irony's AST builder and by the node creators.
        /// </summary>
        public void Init(AstContext context, ParseTreeNode treeNode)
        {
            Init((ParsingContext)null, treeNode);
        }

        public virtual void Init(ParsingContext context, ParseTreeNode treeNode)
        {
            Term = treeNode.Term;
            Span = treeNode.Span;
            treeNode.AstNode = this;
            AsString = Term == null ? string.Empty : Term.Name;
        }

        /// <summary>
        /// Adds the AST node of a parse tree child (a plain node when the child has none).
        /// </summary>
        protected AstNode AddChild(string role, ParseTreeNode treeNode)
        {
            var child = treeNode.AstNode as AstNode;
            if (child == null)
            {
                child = new AstNode();
                child.Init((ParsingContext)null, treeNode);
            }

            child.Role = role;
            child.Parent = this;
            _childNodes.Add(child);
            return child;
        }

        public override string ToString()
        {
            return AsString;
        }
    }
}
