/*
 * Represents a plain variable reference whose value is negated. It reuses the name and optional
 * line reference from VariableNode<T>. It overrides compilation so that the generated call goes to
 * ExecuteNegated or ExecuteNegatedLineReferencing instead of the plain lookups. Both helpers run
 * the base lookup and multiply the result by -1, so null stays null.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class NegatedVariableNode<T> : VariableNode<T> where T : ICalculationContext
    {
        /// <summary>
        /// Unlike the static handles in the base class, these handles are created per instance, and
        /// GetExpression passes them to Expression.Call.
        /// </summary>
        protected readonly MethodInfo ExecuteNegatedMethod = new Func<ICalculationContext, string, decimal?>(ExecuteNegated).Method;

        protected readonly MethodInfo ExecuteNegatedLineReferencingMethod = new Func<ICalculationContext, string, int, decimal?>(ExecuteNegatedLineReferencing).Method;

        public NegatedVariableNode(string n) : base(n)
        {
        }

        public NegatedVariableNode(string n, LineReferenceNode lineReference) : base(n, lineReference)
        {
        }

        public override Node Clone()
        {
            // Passing a cloned line reference keeps the copy from sharing a child node with the
            // original, and a null line reference gives a clone without one.
            return new NegatedVariableNode<T>(N, (LineReferenceNode) LineReference?.Clone());
        }

        public override Expression GetExpression()
        {
            if (LineReference != null)
            {
                return Expression.Call(ExecuteNegatedLineReferencingMethod, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N), Expression.Constant(LineReference.Start));
            }

            return Expression.Call(ExecuteNegatedMethod, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N));
        }

        public static decimal? ExecuteNegated(ICalculationContext context, string variableName)
        {
            decimal? executeResult = Execute(context, variableName);

            decimal negativeMultiplier = -1;

            // Execute throws when the name is unresolved, so it never returns null here. The
            // line-referencing path can return null, and the multiplication keeps that null.
            return executeResult * negativeMultiplier;
        }

        public static decimal? ExecuteNegatedLineReferencing(ICalculationContext context, string name, int lineNumber)
        {
            decimal? executeResult = ExecuteLineReferencing(context, name, lineNumber);

            decimal negativeMultiplier = -1;

            return executeResult * negativeMultiplier;
        }

        public override void ToText(StringBuilder sb)
        {
            // The prefix makes a round trip through text read as, for example, '-' followed by
            // '#name'.
            sb.Append('-');
            base.ToText(sb);
        }
    }
}
