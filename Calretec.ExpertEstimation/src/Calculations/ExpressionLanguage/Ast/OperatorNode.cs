/*
 * Holds a binary operator token, with an optional description, as a leaf of the expression tree.
 * It carries no operands and yields no expression of its own. Its role is to be written back as
 * text by ToText and cloned with the tree. The set of operators it can print is fixed by
 * GetOpString.
 */
using System;
using System.Linq.Expressions;
using System.Text;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class OperatorNode : Node
    {
        public ExpressionType Op { get; set; }
        public String Description { get; set; }

        public OperatorNode(ExpressionType op, string description)
        {
            Op = op;
            Description = description;
        }

        /// <summary>
        /// Always throws, so nothing may ask an operator node for its expression. ReturnType is
        /// void for the same reason.
        /// </summary>
        public override Expression GetExpression()
        {
            throw new NotSupportedException("Operator nodes do not produce an expression of their own");
        }

        public override System.Collections.Generic.IEnumerable<Node> Children
        {
            get { yield break; }
        }

        public override Type ReturnType
        {
            get { return typeof (void); }
        }

        /// <summary>
        /// The description, when present, comes before the symbol, and the symbol is padded with a
        /// space on both sides. AddChecked with the description "per" writes " per + ".
        /// </summary>
        public override void ToText(StringBuilder sb)
        {
            if (!String.IsNullOrEmpty(Description))
                sb.Append(" ").Append(Description);
            sb.Append(" ").Append(GetOpString(Op)).Append(" ");
        }

        private string GetOpString(ExpressionType op)
        {
            // Arithmetic maps only from the checked forms AddChecked, SubtractChecked and
            // MultiplyChecked. A node built with plain Add, Subtract or Multiply therefore has no
            // symbol and falls to the default case.
            switch (op)
            {
                case ExpressionType.AddChecked:
                    return "+";
                case ExpressionType.SubtractChecked:
                    return "-";
                case ExpressionType.MultiplyChecked:
                    return "*";
                case ExpressionType.Divide:
                    return "/";
                case ExpressionType.Power:
                    return "^";
                case ExpressionType.GreaterThan:
                    return ">";
                case ExpressionType.GreaterThanOrEqual:
                    return ">=";
                case ExpressionType.LessThan:
                    return "<";
                case ExpressionType.LessThanOrEqual:
                    return "<=";
                case ExpressionType.Equal:
                    return "==";
                case ExpressionType.NotEqual:
                    return "!=";
                case ExpressionType.AndAlso:
                    return "&&";
                case ExpressionType.OrElse:
                    return "||";
                case ExpressionType.Coalesce:
                    return "??";
                case ExpressionType.Modulo:
                    return "%";

                // Any operator not listed, for example Negate, makes ToText throw
                // ArgumentOutOfRangeException at print time, not when the node is built.
                default:
                    throw new ArgumentOutOfRangeException("op", "Operator not supported");
            }
        }

        public override Node Clone()
        {
            return new OperatorNode(this.Op, this.Description);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.Append(Op);
            if (Description != null)
                sb.Append(" " + Description);
            sb.AppendLine();
        }
    }
}
