/*
 * Represents a line reference literal, either a single line N or a range N:M, as a leaf of the
 * expression tree. It compiles to a LineReference construction and prints itself back as text.
 * Validity is checked lazily: an out-of-range reference can still be built and cloned. Only
 * GetExpression rejects it, while ToText prints a placeholder in its place.
 */
using System.Linq.Expressions;
using System.Text;

using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class LineReferenceNode : Node
    {
        public LineReferenceNode(int start, int? end = null)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// Takes the parser's numeric literal: 4.0 becomes Start 4 with no End, and 4.5 is
        /// rejected. Zero or negative values pass here and only fail IsInvalid later, and a value
        /// beyond the int range makes the cast throw OverflowException.
        /// </summary>
        public LineReferenceNode(ConstantNode<decimal> start)
        {
            if (start.Value.HasDecimalDigits())
                throw new ParserException("Line references must be integers");
            
            Start = (int)start.Value;
        }

        public int Start { get; set; }
        public int? End { get; set; }

        /// <summary>
        /// When End is null, the lifted comparison Start &gt; End is false, so only Start decides.
        /// Start 5 with End 3 is invalid and prints as the placeholder.
        /// </summary>
        public bool IsInvalid { get { return Start <= 0 || Start > End; } }

        public override Expression GetExpression()
        {
            if (IsInvalid)
                throw new ParserException("Invalid Line Reference");
            return Expression.New(LineReference.IntConstructor, Expression.Constant(Start), Expression.Constant(End, typeof(int?)));
        }

        public override System.Collections.Generic.IEnumerable<Node> Children
        {
            get { yield break; }
        }

        public override System.Type ReturnType
        {
            get { return typeof(LineReference); }
        }

        public override void ToText(StringBuilder sb)
        {
            if (this.IsInvalid)
            {
                sb.Append("!REF!");
            }
            else
            {
                sb.Append(Start);
                if (End.HasValue)
                    sb.Append(":").Append(End);
            }
        }

        public override Node Clone()
        {
            return new LineReferenceNode(this.Start, this.End);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine("ref {0}:{1}".FormatWith(ReturnType.Name, Start, End).Indent(indent));
        }
    }
}
