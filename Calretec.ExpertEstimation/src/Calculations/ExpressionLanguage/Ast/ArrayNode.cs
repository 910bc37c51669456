/*
 * Turns a list of child nodes into one T[] array. Each element compiles to its own expression. In
 * text the elements appear as a comma-separated list, and Clone copies every element, so the copy
 * shares no nodes with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
	public class ArrayNode<T> : Node
	{
		public ArrayNode(Node[] elements)
		{
			Elements = elements;
		}

		public Node[] Elements { get; set; }

		public override Expression GetExpression()
		{
			// Expression.NewArrayInit checks each element expression against T, so an element of
			// an unrelated type makes building the tree throw.
			return Expression.NewArrayInit(typeof(T), Elements.Select(e => e.GetExpression()));
		}

		public override IEnumerable<Node> Children
		{
			get { return Elements; }
		}

		public override Type ReturnType
		{
			get { return typeof(T); }
		}

		public override void ToText(StringBuilder sb)
		{
			// An empty array writes nothing, and three elements render as "a, b, c" with no
			// brackets.
			if (Elements.Length > 0)
			{
				Elements[0].ToText(sb);
				for (int i = 1; i < Elements.Length; i++)
				{
					sb.Append(", ");
					Elements[i].ToText(sb);
				}
			}
		}

		public override Node Clone()
		{
			return new ArrayNode<T>(Elements.Select(e => e.Clone()).ToArray());
		}

		internal override void ToString(StringBuilder sb, int indent)
		{
			sb.AppendLine("[".Indent(indent));
			foreach (var element in Elements)
			{
				element.ToString(sb, indent + 1);
			}
			sb.AppendLine("]".Indent(indent));
		}
	}
}
