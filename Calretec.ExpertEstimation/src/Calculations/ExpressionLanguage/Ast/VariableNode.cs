/*
 * Defines how named variables are read at evaluation time. The non-generic base holds static
 * lookup helpers and their method handles. The generic VariableNode<T> parses the name, keeps an
 * optional line reference, and compiles to a call to one of the helpers. Plain lookups go through
 * ISupportVariablesContext and fail on an undefined name. Line-referenced lookups go through
 * ISupportLineReferencingContext and pass its result on unchanged, null included.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public abstract class VariableNode : Node
    {
        protected VariableNode()
        {
        }

        /// <summary>
        /// Returns a non-null value or throws: an unsupported context and an unresolved name both
        /// raise EvaluationException.
        /// </summary>
        public static decimal? Execute(ICalculationContext context, string variableName)
        {
            if(!(context is ISupportVariablesContext variablesContext))
            {
                throw new EvaluationException("Variables are not supported in this context");
            }

            decimal? value = variablesContext.Resolve(variableName);
            if(value != null)
            {
                return value;
            }

            throw new EvaluationException("The variable {0} is not defined".FormatWith(variableName));
        }

        public static decimal? ExecuteLineReferencing(ICalculationContext context, string name, int lineNumber)
        {
            if(!(context is ISupportLineReferencingContext variablesContext))
            {
                throw new EvaluationException("Variables are not supported in this context");
            }

            // Unlike Execute, no null check follows, so an unresolved line reference gives null to
            // the enclosing expression.
            return variablesContext.ResolveLineReferences(name, lineNumber);
        }

        /// <summary>
        /// These static handles are shared by all variable nodes, and VariableNode&lt;T&gt; passes
        /// them to Expression.Call.
        /// </summary>
        protected static readonly MethodInfo _executeMethod = new Func<ICalculationContext, string, decimal?>(Execute).Method;

        protected static readonly MethodInfo _executeLineReferencingMethod =
            new Func<ICalculationContext, string, int, decimal?>(ExecuteLineReferencing).Method;

        /// <summary>
        /// The setter is protected, so only the constructors of derived types assign it; null means
        /// there is no line reference.
        /// </summary>
        public LineReferenceNode LineReference { get; protected set; }
    }

    public class VariableNode<T> : VariableNode where T : ICalculationContext
    {
        public VariableNode(string n)
        {
            // When the text matches the line-referencing pattern, group 1 becomes the name and
            // group 2 is parsed as the line number. Otherwise the whole text is the name and no
            // line reference is set.
            Match match = CommonConstants.LineReferencingVariableRegex.Match(n);
            if (match.Success) {
                N = match.Groups[1].Value;
                LineReference = new LineReferenceNode(int.Parse(match.Groups[2].Value));
            } else {
                N = n;
            }
        }

        /// <summary>
        /// Takes a name and reference that are already split, with no regex parsing. Clone and the
        /// negated subclasses use this constructor so that the name is not parsed again.
        /// </summary>
        protected VariableNode(string n, LineReferenceNode lineReference)
        {
            N = n;
            LineReference = lineReference;
        }

        public string N { get; set; }
        public override System.Collections.Generic.IEnumerable<Node> Children
        {
            get
            {
                if(LineReference != null)
                {
                    yield return LineReference;
                }
            }
        }

        public override Type ReturnType => typeof(decimal?);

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
                sb.AppendFormat("[{0}]", N);
            }

            // The line reference's own text follows the name directly, with no separator.
            LineReference?.ToText(sb);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.Append("var ".Indent(indent)).AppendLine(N);
            LineReference?.ToString(sb, indent + 1);
        }

        public override Node Clone()
        {
            // A subclass must override Clone to keep its own type, as the negated nodes do;
            // otherwise the copy is a plain VariableNode<T>.
            return new VariableNode<T>(N, (LineReferenceNode) LineReference?.Clone());
        }

        public override Expression GetExpression()
        {
            if (LineReference != null)
            {
                // Only the line number is embedded in the call; the LineReferenceNode child itself
                // is not compiled.
                return Expression.Call(_executeLineReferencingMethod, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N), Expression.Constant(LineReference.Start));
            }

            return Expression.Call(_executeMethod, ContextParameterNode<T>.ContextParameterExpression, Expression.Constant(N));
        }
    }
}
