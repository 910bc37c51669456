/*
 * Wraps a node so that its value enters an expression tree as decimal?. A decimal or decimal? body
 * is only converted. A body that yields a sequence of decimal? is collapsed at evaluation time to
 * its single element, and evaluation fails when the sequence holds no element or more than one.
 * FunctionNode uses this node for decimal? parameters and for each element of a decimal? array
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ConvertToNullableDecimalNode : Node
    {
        /// <summary>
        /// Cached MethodInfo of EnumerableToSingle, emitted as a static call when the body yields a
        /// sequence.
        /// </summary>
        private static readonly MethodInfo _enumerableToSingleMethod = ((Func<IEnumerable<decimal?>, decimal?>) EnumerableToSingle).Method;
        private static readonly Type[] _acceptableTypes = {typeof (decimal?), typeof (decimal), typeof (IEnumerable<decimal?>)};

        public ConvertToNullableDecimalNode(Node body)
        {
            if (!_acceptableTypes.Contains(body.ReturnType))
            {
                throw new ParserException("Cannot convert type {0} to decimal".FormatWith(body.ReturnType));
            }

            Body = body;
        }

        public Node Body { get; set; }

        public override Expression GetExpression()
        {
            var exp = Body.GetExpression();

            // Sequences are reduced first, so the final Convert only ever sees decimal or
            // decimal?.
            if (exp.Type == typeof (IEnumerable<decimal?>))
            {
                exp = Expression.Call(_enumerableToSingleMethod, exp);
            }

            return Expression.Convert(exp, typeof (decimal?));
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
            get { return typeof(decimal?); }
        }

        public override void ToText(StringBuilder sb)
        {
            Body.ToText(sb);
        }

        public override Node Clone()
        {
            return new ConvertToNullableDecimalNode(Body.Clone());
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine("To decimal?".Indent(indent));
            Body.ToString(sb, indent + 1);
        }

        private static decimal? EnumerableToSingle(IEnumerable<decimal?> items)
        {
            // Taking at most two items is enough to tell none, one and many apart without
            // enumerating a long sequence; for example, three items give a length of 2 and throw,
            // while a single null item returns null.
            var materializedItems = items.Take(2).ToArray();

            if (materializedItems.Length == 0)
            {
                throw new ParserException("No items in the list");
            }

            if (materializedItems.Length == 2)
            {
                throw new ParserException("Multiple items in the list");
            }

            return materializedItems[0];
        }
    }
}
