/*
 * A literal of type T. It compiles to a typed constant, has no children and clones by copying
 * Value.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
	public class ConstantNode<T> : Node
	{
		public ConstantNode(T value)
		{
			Value = value;
		}

		public T Value { get; set; }

		public override Expression GetExpression()
		{
			// Passing typeof(T) keeps a null Value typed as T, so a null decimal? stays decimal?
			// instead of becoming object.
			return Expression.Constant(Value, typeof (T));
		}

		public override IEnumerable<Node> Children
		{
			get { yield break; }
		}

		public override Type ReturnType
		{
			get { return typeof (T); }
		}

		public override void ToText(StringBuilder sb)
		{
			sb.Append(Value);
		}

		public override Node Clone()
		{
			return new ConstantNode<T>(Value);
		}

		internal override void ToString(StringBuilder sb, int indent)
		{
			sb.AppendLine("const {0} {1}".FormatWith(ReturnType.Name, Value).Indent(indent));
		}
	}
}
