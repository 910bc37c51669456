/*
 * Stands for the calculation context passed into the compiled lambda. It has no children and
 * writes no text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
	public class ContextParameterNode<T> : Node where T : ICalculationContext
	{
		/// <summary>
		/// One static parameter is shared by every instance for a given T. This makes each
		/// reference in the tree resolve to the same parameter that AstRoot&lt;T&gt; declares on
		/// its lambda; a new ParameterExpression per node would be unbound.
		/// </summary>
		public static readonly ParameterExpression ContextParameterExpression = Expression.Parameter(typeof(T), "c");

		/// <inheritdoc />
		public override Expression GetExpression()
		{
			return ContextParameterExpression;
		}

		/// <inheritdoc />
		public override IEnumerable<Node> Children
		{
			get { yield break; }
		}

		/// <inheritdoc />
		public override Type ReturnType
		{
			get { return typeof(T); }
		}

		/// <inheritdoc />
		public override void ToText(StringBuilder sb)
		{
		}

		/// <inheritdoc />
		public override Node Clone()
		{
			return new ContextParameterNode<T>();
		}

		/// <inheritdoc />
		internal override void ToString(StringBuilder sb, int indent)
		{
			sb.AppendLine(("Context " + typeof(T).Name).Indent(indent));
		}
	}
}
