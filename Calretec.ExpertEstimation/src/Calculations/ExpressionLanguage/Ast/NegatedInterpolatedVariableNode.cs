/*
 * Represents an interpolated variable whose value is negated. GetExpression emits a call to one of
 * two static helpers, chosen by whether a line reference is present. Each helper runs the
 * inherited interpolated lookup and multiplies its result by -1. ToText writes a leading minus
 * before the base text, so the node prints back as a negated interpolated variable.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class NegatedInterpolatedVariableNode<T> : InterpolatedVariableNode<T> where T : ICalculationContext
    {
        /// <summary>
        /// The method handles are built once per node instance, because Expression.Call needs a
        /// MethodInfo for the static helpers it targets.
        /// </summary>
        private readonly MethodInfo _executeNegatedMethod = new Func<ICalculationContext, string, string, decimal?>(ExecuteNegated).Method;

        private readonly MethodInfo _executeNegatedLineReferencingMethod =
            new Func<ICalculationContext, string, string, int, decimal?>(ExecuteNegatedLineReferencing).Method;

        public NegatedInterpolatedVariableNode(string element1, string element2) : base(element1, element2)
        {
        }

        public NegatedInterpolatedVariableNode(string element1, string element2, LineReferenceNode lineReferenceNode) : base(element1, element2, lineReferenceNode)
        {
        }

        public override Node Clone()
        {
            return new NegatedInterpolatedVariableNode<T>(N1, N2, (LineReferenceNode) NodeTwoLineReference?.Clone());
        }

        public override Expression GetExpression()
        {
            if (NodeTwoLineReference != null)
            {
                // Only the Start value of the line reference is embedded as a constant, so the
                // compiled call carries N1, N2 and that line number.
                return Expression.Call(_executeNegatedLineReferencingMethod, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N1), Expression.Constant(N2), Expression.Constant(NodeTwoLineReference.Start));
            }

            return Expression.Call(_executeNegatedMethod, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N1), Expression.Constant(N2));
        }

        public static decimal? ExecuteNegated(ICalculationContext context, string elem1, string elem2)
        {
            decimal? executeResult = Execute(context, elem1, elem2);

            decimal negativeMultiplier = -1;

            // The multiplication is lifted, so a null result stays null, and a value of 12.5, for
            // example, becomes -12.5.
            return executeResult * negativeMultiplier;
        }

        public static decimal? ExecuteNegatedLineReferencing(ICalculationContext context, string elem1, string elem2, int lineNumber)
        {
            decimal? executeResult = ExecuteWithLineReference(context, elem1, elem2, lineNumber);

            decimal negativeMultiplier = -1;

            return executeResult * negativeMultiplier;
        }

        public override void ToText(StringBuilder sb)
        {
            // The minus goes first, so the output is '-' followed directly by the base class's
            // text.
            sb.Append('-');
            base.ToText(sb);
        }
    }
}
