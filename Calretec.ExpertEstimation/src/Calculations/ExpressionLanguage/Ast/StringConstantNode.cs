/*
 * Represents a quoted string literal as a leaf of the expression tree. It compiles to a
 * StringConstantReference built from the unquoted text and prints itself back inside one pair of
 * double quotes.
 */
using System.Linq.Expressions;
using System.Text;

using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class StringConstantNode : Node
    {
        /// <summary>
        /// Trim removes every leading and trailing double quote, not just one pair, so "\"\"ab\""
        /// becomes ab, while quotes inside the text stay. A null argument throws before anything is
        /// stored.
        /// </summary>
        public StringConstantNode(string stringConstant)
        {
            //we trim any double quotes from our imported string
            StringConstant = stringConstant.Trim('\"');
        }

        public override Expression GetExpression()
        {
            return Expression.New(StringConstantReference.StringArrayCtor, Expression.Constant(StringConstant, typeof(string)));
        }

        public override System.Collections.Generic.IEnumerable<Node> Children
        {
            get { yield break; }
        }

        public override System.Type ReturnType
        {
            get { return typeof(StringConstantReference); }
        }

        /// <summary>
        /// Re-adds a single pair of quotes, so text printed here and read back through the
        /// constructor yields the same StringConstant.
        /// </summary>
        public override void ToText(StringBuilder sb)
        {
            sb.Append('"');
            sb.Append(StringConstant);
            sb.Append('"');
        }

        public string StringConstant { get; private set; }

        public override Node Clone()
        {
            return new StringConstantNode(this.StringConstant);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine("resource name {0}".FormatWith(ReturnType.Name, StringConstant).Indent(indent));
        }
    }
}
