/*
 * Represents a default parameter value as a leaf node of the expression tree, emitting it as a
 * typed constant whose type is widened to nullable for value types.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
    public class DefaultParameterNode : Node
    {
        private readonly Type _returnType;

        public DefaultParameterNode(object defaultValue, Type type)
        {
            DefaultValue = defaultValue;
            _returnType = type;
            
            // Non-nullable value types are wrapped, e.g. int becomes int?, so a null default can
            // still form a typed constant; an already nullable or reference type is kept as is.
            if (_returnType.IsValueType && Nullable.GetUnderlyingType(_returnType) == null)
            {
                _returnType = typeof(Nullable<>).MakeGenericType(_returnType);
            }
        }

        public object DefaultValue { get; private set; }

        public override Expression GetExpression()
        {
            return Expression.Constant(DefaultValue, _returnType);
        }

        public override IEnumerable<Node> Children
        {
            get
            {
                // A leaf node, so enumerating the children yields nothing.
                yield break;
            }
        }

        public override Type ReturnType
        {
            get
            {
                return _returnType;
            }
        }
        public override void ToText(StringBuilder sb)
        {
            throw new NotImplementedException("Should not be called");
        }

        public override Node Clone()
        {
            // Passing the already widened type is stable, since the nullable check leaves int?
            // unchanged.
            return new DefaultParameterNode(DefaultValue, _returnType);
        }

        internal override void ToString(StringBuilder sb, int indent)
        {
            // Writes one indented line, such as "default Nullable`1 5" for an int default of 5.
            sb.AppendLine("default {0} {1}".FormatWith(ReturnType.Name, DefaultValue).Indent(indent));
        }
    }
}
