using System;
using System.Text;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast
{
	/// <summary>
	/// A ConstantNode that also stores a character indicating the currency that was used when creating this expression.
	/// </summary>
	public class ConstantWithCurrencyNode<T> : ConstantNode<T>
	{
		/// <summary>
		/// Creates a new ConstantWithCurrencyNode.
		/// </summary>
		/// <param name="value">The value of the constant.</param>
		/// <param name="currency">The currency of the constant.</param>
		public ConstantWithCurrencyNode(T value, char currency) : base(value)
		{
			Currency = currency;
		}

		/// <summary>
		/// The currency of the constant.
		/// </summary>
		public char Currency { get; set; }

		/// <inheritdoc />
		public override void ToText(StringBuilder sb)
		{
			// The sign is detected from the value's text so that it is written before the currency
			// character: -5 with currency c becomes "-c5".
			bool isNegative = Value.ToString().Contains("-");

			if (isNegative)
			{
				sb.Append("-");
			}
			
			sb.Append(Currency);
			// Every "-" is removed from the text, not only the leading one.
			sb.Append(isNegative ? Value.ToString().Replace("-", "") : Value.ToString());
		}

		/// <inheritdoc />
		public override Node Clone()
		{
			return new ConstantWithCurrencyNode<T>(Value, Currency);
		}

		/// <inheritdoc />
		internal override void ToString(StringBuilder sb, int indent)
		{
			sb.AppendLine("currency const {0} {1}{2}".FormatWith(ReturnType.Name, Currency, Value).Indent(indent));
		}
	}
}
