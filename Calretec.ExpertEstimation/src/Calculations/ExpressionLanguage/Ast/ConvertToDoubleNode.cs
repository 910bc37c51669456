/*
 * Converts a numeric child to double. The constructor accepts only children returning double,
 * decimal or their nullable forms, and throws ParserException otherwise. The text output is the
 * child's own, so the conversion is invisible in rendered formulas, while ToString shows it as a
 * "To double" level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
	/// <summary>
	/// Converts an other input of an acceptable type to a double
	/// </summary>
	public class ConvertToDoubleNode : Node
	{
		private static readonly Type[] _acceptableTypes = new[] {
			typeof(double), typeof(double?),
			typeof(decimal), typeof(decimal?)
		};

		public ConvertToDoubleNode(Node body)
		{
			if (!_acceptableTypes.Contains(body.ReturnType))
			{
				throw new ParserException("Cannot convert type {0} to double".FormatWith(body.ReturnType));
			};

			Body = body;
		}

		public Node Body { get; set; }

		public override Expression GetExpression()
		{
			// Converting a nullable input this way throws InvalidOperationException at run time
			// when the value is null. When compiled through AstRoot<T>, that surfaces as a
			// ParserException.
			return Expression.Convert(Body.GetExpression(), typeof(double));
		}

		public override IEnumerable<Node> Children
		{
			get { yield return Body; }
		}

		public override Type ReturnType
		{
			get { return typeof(double); }
		}

		public override void ToText(StringBuilder sb)
		{
			Body.ToText(sb);
		}

		public override Node Clone()
		{
			return new ConvertToDoubleNode(Body.Clone());
		}

		internal override void ToString(StringBuilder sb, int indent)
		{
			sb.AppendLine("To double".Indent(indent));
			Body.ToString(sb, indent + 1);
		}
	}
}
