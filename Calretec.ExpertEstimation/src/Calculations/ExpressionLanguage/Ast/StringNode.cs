/*
 * Attaches a descriptive text to an optional expression. The text plays no part in evaluation:
 * compilation, children and return type come from AssociatedNode, and with no associated node they
 * are no-op, empty and void. IsPost decides whether the text is printed after the expression or
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class StringNode : Node
    {
        public Node AssociatedNode { get; set; }
        public string Value { get; set; }

        public bool IsPost { get; set; }

        public StringNode(Node associatedNode, string value, bool isPost)
        {
            // A null or empty description is refused, so every StringNode prints some text.
            if(string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be null or empty", nameof(value));
            }

            AssociatedNode = associatedNode;
            Value = value;
            IsPost = isPost;
        }

        public override Expression GetExpression()
        {
            if(AssociatedNode == null)
            {
                // With no associated expression, the node compiles to a no-op of type void, which
                // matches ReturnType.
                return Expression.Empty();
            }

            return AssociatedNode.GetExpression();
        }

        public override IEnumerable<Node> Children
        {
            get
            {
                if(AssociatedNode != null)
                {
                    yield return AssociatedNode;
                }
            }
        }

        public override Type ReturnType => AssociatedNode != null ? AssociatedNode.ReturnType : typeof(void);
        public override void ToText(StringBuilder sb)
        {
            // In a post description the expression comes first: an expression that prints 'x' with
            // the value 'abc' gives 'x abc', and a non-post description gives 'abc x'. With no
            // expression, only the value is written.
            if(IsPost)
            {
                if(AssociatedNode != null)
                {
                    AssociatedNode.ToText(sb);
                    sb.Append(" ");
                }

                sb.Append(Value);
            }
            else
            {
                sb.Append(Value);
                if(AssociatedNode != null)
                {
                    sb.Append(" ");
                    AssociatedNode.ToText(sb);
                }
            }
        }

        public override Node Clone()
        {
            return new StringNode(AssociatedNode?.Clone(), Value, IsPost);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            // Only the dump labels the value as a description; the associated node is indented one
            // level below it.
            sb.AppendLine($"Description '{Value}'".Indent(indent));
            AssociatedNode?.ToString(sb, indent + 1);
        }
    }
}
