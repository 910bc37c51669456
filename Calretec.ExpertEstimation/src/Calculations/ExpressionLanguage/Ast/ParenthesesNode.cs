/*
 * Wraps a sub-expression that was written in parentheses. Only text output keeps the grouping;
 * compilation, return type and children all pass straight through to Body.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ParenthesesNode : Node
    {
        public Node Body { get; set; }

        public ParenthesesNode(Node body)
        {
            // Body must be non-null, because every member dereferences it.
            if(body == null)
            {
                throw new ArgumentNullException(nameof(body));
            }

            Body = body;
        }

        /// <summary>
        /// No extra expression is needed, because the tree shape already fixes the evaluation
        /// order.
        /// </summary>
        public override Expression GetExpression() => Body.GetExpression();

        public override IEnumerable<Node> Children
        {
            get
            {
                yield return Body;
            }
        }

        public override Type ReturnType => Body.ReturnType;

        public override void ToText(StringBuilder sb)
        {
            sb.Append("(");
            Body.ToText(sb);
            sb.Append(")");
        }

        public override Node Clone()
        {
            return new ParenthesesNode(Body.Clone());
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            // Neither bracket line is indented; only Body is printed one level deeper.
            sb.AppendLine("(");
            Body.ToString(sb, indent + 1);
            sb.AppendLine(")");
        }
    }
}
