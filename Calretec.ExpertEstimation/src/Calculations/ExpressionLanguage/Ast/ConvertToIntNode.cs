/*
 * Wraps an int or decimal node so that it yields an int inside a compiled expression tree. An int
 * body is converted directly. A decimal body goes through a runtime check that rejects any
 * fractional part, so the conversion never truncates silently. The wrapper does not appear in the
 * text form and shows only as a "To int" line in the debug tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ConvertToIntNode : Node
    {
        /// <summary>
        /// Cached MethodInfo of EvaluateToWholeInteger, so GetExpression can emit a call to it
        /// without a reflection lookup on each build.
        /// </summary>
        private static readonly MethodInfo _evaluateWholeDecimal = ((Func<decimal, int>)EvaluateToWholeInteger).Method;
        private static readonly Type[] _acceptableTypes = { typeof(int), typeof(decimal) };

        public ConvertToIntNode(Node body)
        {
            // Checked against the body's declared ReturnType, so a decimal? body is refused here.
            if (!_acceptableTypes.Contains(body.ReturnType))
            {
                throw new ParserException("Cannot convert type {0} to int".FormatWith(body.ReturnType));
            }

            Body = body;
        }

        public Node Body { get; set; }

        public override Expression GetExpression()
        {
            var exp = Body.GetExpression();

            // The emitted expression's type is checked separately from ReturnType, so a body whose
            // expression turns out to be nullable is still refused.
            if (exp.Type == typeof(decimal?))
            {
                throw new ParserException("Cannot convert type {0} to int".FormatWith(exp.Type));
            }

            if (exp.Type == typeof(decimal))
            {
                exp = Expression.Call(_evaluateWholeDecimal, exp);
            }

            return Expression.Convert(exp, typeof(int));
        }

        public override IEnumerable<Node> Children
        {
            get
            {
                yield return Body;
            }
        }

        public override Type ReturnType
        {
            get { return typeof(int); }
        }

        public override void ToText(StringBuilder sb)
        {
            Body.ToText(sb);
        }

        public override Node Clone()
        {
            return new ConvertToIntNode(Body.Clone());
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine("To int".Indent(indent));
            Body.ToString(sb, indent + 1);
        }

        private static int EvaluateToWholeInteger(decimal item)
        {
            // The cast truncates toward zero, so any fraction leaves a nonzero remainder: 4.0
            // gives 4 - 4 = 0 and returns 4, while 4.5 gives 0.5 and throws; a value outside the
            // int range makes the cast itself throw an OverflowException.
            if (item - (int)item != 0)
            {
                throw new ParserException("Cannot convert a decimal amount to int");
            }

            return (int)item;
        }
    }
}
