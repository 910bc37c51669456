/*
 * Builds a binary operation from an operator node and two operand nodes, emitting
 * Expression.MakeBinary with the operator's Op applied to both operands' expressions. Operand
 * order is kept everywhere: the left operand comes first in the expression, the text, the debug
 * tree and the child list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    // Used to dispatch to a binary operation node.
    public class DispatchBinaryNode : Node
    {
        public DispatchBinaryNode(OperatorNode operatorNode, Node lhs, Node rhs)
        {
            OperatorNode = operatorNode;
            Lhs = lhs;
            Rhs = rhs;
        }

        public OperatorNode OperatorNode {get;set;}
        public Node Lhs { get; set; }
        public Node Rhs { get; set; }

        public override Expression GetExpression()
        {
            return Expression.MakeBinary(OperatorNode.Op, Lhs.GetExpression(), Rhs.GetExpression());
        }

        public override IEnumerable<Node> Children
        {
            get
            {
                yield return Lhs;
                yield return Rhs;
            }
        }

        public override void ToText(StringBuilder sb)
        {
            // The pieces are appended back to back, so any spacing must come from each node's own
            // ToText.
            Lhs.ToText(sb);
            OperatorNode.ToText(sb);
            Rhs.ToText(sb);
        }

        public override Node Clone()
        {
            // Both operands are cloned deeply, while the clone shares the same OperatorNode
            // instance.
            return new DispatchBinaryNode(OperatorNode, Lhs.Clone(), Rhs.Clone());
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine(OperatorNode.ToString().Indent(indent));
            Lhs.ToString(sb, indent + 1);
            Rhs.ToString(sb, indent + 1);
        }

        public override Type ReturnType
        {
            // Reported as bool whatever Op is.
            get { return typeof(bool); }
        }
    }
}
