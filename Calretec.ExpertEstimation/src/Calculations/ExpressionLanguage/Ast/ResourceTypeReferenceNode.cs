/*
 * Represents a resource type reference, a run of single-letter codes, as a leaf of the expression
 * tree. It compiles to a ResourceTypeReference built from those characters. Validity is tested
 * when the node is compiled or printed, not when it is built.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Text;

using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class ResourceTypeReferenceNode : Node
    {
        public ResourceTypeReferenceNode(System.Collections.Generic.IEnumerable<char> resourceTypes)
        {
            // ToArray copies the sequence into a new array. Clone passes the current array back
            // in, so the copy gets its own array.
            ResourceTypes = resourceTypes.ToArray();
        }

        public char[] ResourceTypes { get; private set; }

        /// <summary>
        /// Each letter is upper-cased before the lookup, so lower-case codes are accepted. An empty
        /// set has no failing letter and counts as valid.
        /// </summary>
        public bool IsInvalid { get { return ResourceTypes.Any(rt => !"LMPSOG".Contains(char.ToUpper(rt))); } }

        public override Expression GetExpression()
        {
            if (IsInvalid)
                throw new ParserException("Invalid Resource Type");
            
            return Expression.New(ResourceTypeReference.CharArrayCtor, Expression.Constant(ResourceTypes, typeof(System.Collections.Generic.IEnumerable<char>)));
        }

        public override System.Collections.Generic.IEnumerable<Node> Children
        {
            get { yield break; }
        }

        public override System.Type ReturnType
        {
            get { return typeof(ResourceTypeReference); }
        }

        public override void ToText(StringBuilder sb)
        {
            if (this.IsInvalid)
            {
                sb.Append("!RESTYPE!");
            }
            else
            {
                // Appends the characters in their stored case and order, with no separators, so
                // ['m','L'] prints as "mL".
                sb.Append(ResourceTypes);
            }
        }

        public override Node Clone()
        {
            return new ResourceTypeReferenceNode(this.ResourceTypes);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            sb.AppendLine("resource type {0}".FormatWith(ReturnType.Name, ResourceTypes).Indent(indent));
        }
    }
}
