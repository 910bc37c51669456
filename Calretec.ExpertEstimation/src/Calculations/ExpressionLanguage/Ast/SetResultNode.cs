/*
 * The top-level statement that evaluates its body and stores the outcome in the context's Result.
 * The body is wrapped in a ConvertToNullableDecimalNode before compilation, because the call
 * target takes a decimal?. The node itself yields void.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class SetResultNode<T> : Node where T : ICalculationContext
    {
        private static readonly MethodInfo _setResultMethod = new Action<ICalculationContext, decimal?>(SetResult).Method;

        public SetResultNode(Node body)
        {
            Body = new ConvertToNullableDecimalNode(body);
        }

        public Node Body { get; set; }

        public override Expression GetExpression()
        {
            return Expression.Call(_setResultMethod, ContextParameterNode<T>.ContextParameterExpression, Body.GetExpression());
        }

        /// <summary>
        /// Children are taken from the wrapper rather than being the wrapper itself, so Transform
        /// reaches past the conversion node.
        /// </summary>
        public override IEnumerable<Node> Children => Body.Children;
        public override Type ReturnType => typeof(void);

        public override void ToText(StringBuilder sb)
        {
            // Text output has no 'Result =' prefix; only the debug dump shows the assignment.
            Body.ToText(sb);
        }

        public override Node Clone()
        {
            return new SetResultNode<T>(Body.Clone());
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.Append("Result = ".Indent(indent));
            Body.ToString(sb, indent + 1);
        }

        private static void SetResult(ICalculationContext context, decimal? value)
        {
            // Assigning Result is the only effect of this node, and null is stored as given.
            context.Result = value;
        }
    }
}
