/*
 * Represents a reference to one resource usage by its identifier text, as a leaf of the expression
 * tree. GetExpression turns the text into a Guid and constructs a ResourceUsageReference from it.
 * ToText and Clone keep and reuse the text exactly as it was given.
 */
using System.Linq.Expressions;
using System.Text;

using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ResourceUsageReferenceNode : Node
    {
        public ResourceUsageReferenceNode(string resourceUsageId)
        {
            ResourceUsageId = resourceUsageId;
        }

        public string ResourceUsageId { get; private set; }

        /// <summary>
        /// Constant false, so no identifier text is rejected at this point.
        /// </summary>
        public bool IsInvalid { get { return false; } }

        /// <summary>
        /// Guid.Parse throws FormatException when the text is not in a format it accepts. A
        /// malformed id therefore surfaces when the tree is compiled, not when it is parsed.
        /// </summary>
        public override Expression GetExpression()
        {
            if (IsInvalid)
                throw new ParserException("Invalid Resource Usage Id");
            
            // The "{guid}" text is parsed to the Guid the constructor takes; a literal reference carries no counts.
            return Expression.New(ResourceUsageReference.ResourceUsageCtor, Expression.Constant(System.Guid.Parse(ResourceUsageId)), Expression.Constant(0), Expression.Constant(0));
        }

        public override System.Collections.Generic.IEnumerable<Node> Children
        {
            get { yield break; }
        }

        public override System.Type ReturnType
        {
            get { return typeof(ResourceUsageReference); }
        }

        public override void ToText(StringBuilder sb)
        {
            if (IsInvalid)
            {
                sb.Append("!RESUSAGE!");
            }
            else
            {
                // Writes the id back unchanged, so the printed text is the same string that
                // GetExpression parses.
                sb.Append(ResourceUsageId);
            }

        }

        public override Node Clone()
        {
            return new ResourceUsageReferenceNode(this.ResourceUsageId);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine("resource usage id [{0}]".FormatWith(ReturnType.Name, ResourceUsageId).Indent(indent));
        }
    }
}
