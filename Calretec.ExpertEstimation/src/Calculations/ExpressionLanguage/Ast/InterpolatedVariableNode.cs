/*
 * Represents a variable whose name is built at evaluation time. The value of variable N2, or of N2
 * at a referenced line, is appended to the prefix N1, and the joined name is then resolved as a
 * variable. GetExpression emits a static call to Execute or ExecuteWithLineReference with the
 * context parameter and constant names. All lookups therefore happen when the compiled expression
 * runs, against a context that must support variables and, for line references, line referencing
 * as well.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class InterpolatedVariableNode<T> : Node
        where T : ICalculationContext
    {
        /// <summary>
        /// Cached MethodInfos for the two static evaluation entry points.
        /// </summary>
        private readonly MethodInfo _executeMethod = ((Func<ICalculationContext, string, string, decimal?>)Execute).Method;
        private readonly MethodInfo _executeWithLineReferenceMethod = ((Func<ICalculationContext, string, string, int, decimal?>)ExecuteWithLineReference).Method;

        public InterpolatedVariableNode(string element1, string element2)
        {
            N1 = element1;

            // When element2 matches the line-referencing pattern, group 1 is kept as the variable
            // name and group 2 is parsed as the line number.
            Match m = CommonConstants.LineReferencingVariableRegex.Match(element2);
            if (m.Success)
            {
                N2 = m.Groups[1].Value;
                NodeTwoLineReference = new LineReferenceNode(int.Parse(m.Groups[2].Value), null);
            }
            else
            {
                N2 = element2;
            }
        }

        /// <summary>
        /// Used by Clone to copy a name and line reference that were already split.
        /// </summary>
        public InterpolatedVariableNode(string element1, string element2, LineReferenceNode lineReferenceNode)
        {
            N1 = element1;
            N2 = element2;
            NodeTwoLineReference = lineReferenceNode;
        }

        public override Expression GetExpression()
        {
            if (NodeTwoLineReference != null)
            {
                // Only the line reference's Start is used, fixed as a constant when the expression
                // is built.
                return Expression.Call(_executeWithLineReferenceMethod,
                                       ContextParameterNode<T>.ContextParameterExpression,
                                       Expression.Constant(N1),
                                       Expression.Constant(N2),
                                       Expression.Constant(NodeTwoLineReference.Start));
            }

            return Expression.Call(_executeMethod,
                                   ContextParameterNode<T>.ContextParameterExpression,
                                   Expression.Constant(N1),
                                   Expression.Constant(N2));
        }

        public LineReferenceNode NodeTwoLineReference { get; protected set; }

        public override IEnumerable<Node> Children
        {
            get
            {
                // Yields nothing when there is no line reference.
                if (NodeTwoLineReference != null)
                {
                    yield return NodeTwoLineReference;
                }
            }
        }

        public override Type ReturnType
        {
            get { return typeof(decimal?); }
        }

        public string N1 { get; set; }
        public string N2 { get; set; }

        public static decimal? Execute(ICalculationContext context, string elem1, string elem2)
        {
            if (!(context is ISupportVariablesContext variablesContext))
            {
                throw new EvaluationException("Variables are not supported in this context");
            }

            // Example: with elem1 "RATE" and elem2 resolving to 2, the joined name is "RATE2",
            // which ResolveFinalDefine then looks up.
            var value = variablesContext.Resolve(elem2);

            if (!value.HasValue)
            {
                throw new EvaluationException("The variable " + elem2 + " is not defined");
            }

            var joined = $"{elem1}{SanitiseVariableValue(value)}";

            return ResolveFinalDefine(context, joined);
        }

        private static decimal? SanitiseVariableValue(decimal? value)
        {
            if (!value.HasValue)
            {
                return null;
            }

            // Truncate yields a value with no fractional digits, so a whole value such as 2.00
            // formats as "2" rather than "2.00"; fractional values are kept unchanged.
            var truncatedValue = decimal.Truncate(value.Value);

            // To prevent us replacing substrings as part of the variable name (e.g. MEDIAN and EDIA),
            // we sanitise the date to do full length comparisons
            return value != truncatedValue ? value : truncatedValue;
        }

        public static decimal? ExecuteWithLineReference(ICalculationContext context, string elem1, string elem2, int lineNumber)
        {
            // The inner value comes from the line-referencing context, but the final lookup in
            // ResolveFinalDefine still requires variable support, so the context needs both
            // interfaces.
            var value = GetLineReferenceValue(context, elem2, lineNumber);

            var joined = $"{elem1}{SanitiseVariableValue(value)}";

            return ResolveFinalDefine(context, joined);
        }

        private static decimal? GetLineReferenceValue(ICalculationContext context, string element, int lineNumber)
        {
            if (!(context is ISupportLineReferencingContext lineReferencingContext))
            {
                throw new EvaluationException("Variables are not supported in this context");
            }

            var value = lineReferencingContext.ResolveLineReferences(element, lineNumber);

            if (!value.HasValue)
            {
                throw new EvaluationException("The variable " + element + " is not defined");
            }

            return value;
        }

        private static decimal? ResolveFinalDefine(ICalculationContext context, string joined)
        {
            if (!(context is ISupportVariablesContext variablesContext))
            {
                throw new EvaluationException("Variables are not supported in this context");
            }

            // The joined name may itself carry a line reference, in which case it is looked up
            // through the line-referencing context instead of as a plain variable; the variables
            // check above still applies first.
            Match m = CommonConstants.LineReferencingVariableRegex.Match(joined);
            if (m.Success)
            {
                var variableName = m.Groups[1].Value;
                var lineNumber = int.Parse(m.Groups[2].Value);

                return GetLineReferenceValue(context, variableName, lineNumber);
            }

            var resolvedValue = variablesContext.Resolve(joined);

            if (resolvedValue.HasValue)
            {
                return resolvedValue;
            }

            // An unresolved joined name throws instead of returning null, so these evaluation
            // paths never return null.
            throw new EvaluationException("The variable " + joined + " is not defined");
        }

        public override void ToText(StringBuilder sb)
        {
            // When IsUsableAsDefine is false for N1, the text is bracketed, giving "#[N1#N2]"
            // rather than "#N1#N2", with any line reference text placed after N2.
            var inDefine = N1.IsUsableAsDefine();
            sb.Append("#");

            if (!inDefine)
            {
                sb.Append("[");
            }

            sb.Append(N1 + "#" + N2);

            if (NodeTwoLineReference != null)
            {
                NodeTwoLineReference.ToText(sb);
            }

            if (!inDefine)
            {
                sb.Append("]");
            }
        }

        public override Node Clone()
        {
            return new InterpolatedVariableNode<T>(N1, N2, (LineReferenceNode) NodeTwoLineReference?.Clone());
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            // Writes N1 and N2 run together without the line reference; this output is for the
            // debug tree only.
            sb.Append("var ".Indent(indent)).AppendLine(N1 + N2);
        }
    }
}
