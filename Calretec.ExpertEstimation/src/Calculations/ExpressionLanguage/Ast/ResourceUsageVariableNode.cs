/*
 * Represents a resource usage reference, written as the name LU followed by a line number.
 * Compiling it yields a call to Execute. Execute needs the runtime context to implement
 * ISupportResourceUsageReferenceVariablesContext, and it returns the resolved
 * ResourceUsageReference object rather than a number. The constructor accepts only the signature
 * 'LU', so N always holds that value, and the line number lives in a LineReferenceNode child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ResourceUsageVariableNode<T> : Node where T : ICalculationContext
    {
        public LineReferenceNode LineReference;

        private static readonly MethodInfo _execute =
            new Func<T, string, int, ResourceUsageReference>(Execute).Method;

        public readonly string N = "LU";

        public ResourceUsageVariableNode(string variableSignature, int lineNumber)
        {
            if (variableSignature != "LU")
            {
                throw new EvaluationException($"Resource usage variable '{variableSignature}' is invalid");
            }

            LineReference = new LineReferenceNode(lineNumber);
        }

        public override IEnumerable<Node> Children
        {
            get
            {
                yield return LineReference;
            }
        }

        /// <summary>
        /// LineNumber reads through to the child's Start, so assigning a new node to the public
        /// LineReference field changes what is compiled, cloned and printed.
        /// </summary>
        public int LineNumber => LineReference.Start;

        public override Type ReturnType
        {
            get { return typeof(ResourceUsageReference); }
        }

        public override Node Clone()
        {
            return new ResourceUsageVariableNode<T>(N, LineNumber);
        }

        public override Expression GetExpression()
        {
            // The name and the line number are embedded as constants, and the context is the
            // shared lambda parameter from ContextParameterNode<T>.
            return Expression.Call(_execute, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N), Expression.Constant(LineNumber));
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.Append("var ".Indent(indent)).AppendLine($"{N}{LineNumber}");
        }

        public override void ToText(StringBuilder sb)
        {
            bool isUsableAsDefine = N.IsUsableAsDefine();
            sb.Append("#");
            if(isUsableAsDefine)
            {
                sb.Append(N);
            }
            else
            {
                sb.Append($"[{N}]");
            }

            sb.Append(LineNumber);
        }

        private static ResourceUsageReference Execute(T context, string variable, int lineNumber)
        {
            // The check is against the runtime context object, so a context type that lacks the
            // interface fails only when the compiled expression runs.
            if(!(context is ISupportResourceUsageReferenceVariablesContext variableContext))
            {
                throw new EvaluationException("Variables are not supported in this context");
            }

            ResourceUsageReference value = variableContext.ResolveResourceUsageReference(variable, lineNumber);

            // A null result and a result with a null ResourceUsageConstant both count as
            // undefined, and the message shows the reference as written, for example '#LU4'.
            if(value?.ResourceUsageConstant == null)
            {
                throw new EvaluationException($"The variable '#{variable}{lineNumber}' is not defined");
            }

            return value;
        }
    }
}
