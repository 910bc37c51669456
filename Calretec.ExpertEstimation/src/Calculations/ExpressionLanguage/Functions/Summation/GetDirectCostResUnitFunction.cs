/*
 * Provides an expression function that sums the direct cost quantities whose unit keys match a
 * wildcard pattern. It works only when the line's parent context is an overhead schedule cost
 * estimate. The function checks the context, rejects a blank unit, and then sums the matching
 * entries of that context's DirectCostUnitQuantities. Afterwards WildcardMatch may raise a project
 * message for the pattern.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.Contexts;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
	using Attributes;
	using Exceptions;
	using Shared;
	using System.ComponentModel;
	using System.Linq;

	public static class GetDirectCostResUnitFunction
	{
		[FunctionAvailableInCostEstimate]
		[AvailableOnlyInOverheadScheduleItemCostEstimate]
		[Description("Returns the total usage of the nominated resource unit from the Direct Cost Schedule")]
		public static decimal Function(
			CostEstimateLineCalculationContext context,
			[Description("The resource unit to include, (with or without a wild card of *), in double inverted commas")] StringConstantReference unit
		)
		{
			// The attributes above do not stop a call in another context. This runtime check on
			// ParentContext is what rejects it, with a ParserException.
			if (!(context.ParentContext is IOverheadScheduleCostEstimateCalculationContext overheadCalculationContext))
			{
				throw new ParserException("The GetDirectCostResUnit function is not available in this context");
			}
			// A null, empty or whitespace unit is a calculation error rather than a parse error.
			if (unit.StringConstant.IsNullOrWhiteSpace()) { throw new CalculationException("Unit is required"); }
			return GetDirectCostQuantities(context, overheadCalculationContext.DirectCostUnitQuantities, unit.StringConstant);
		}

		private static decimal GetDirectCostQuantities(
			ICostEstimateLineCalculationContext context,
			IDictionary<string, decimal> directCostUnitQuantities,
			string unitStringConstant
		)
		{
			// The matcher is built once and applied to every unit key. Its name states that
			// matching is case-sensitive.
			var matcher = WildcardMatch.CreateCaseSensitiveProjectMessageMatcher(unitStringConstant);
			// When no key matches, Sum returns 0 and no exception is thrown.
			var quantity =
				directCostUnitQuantities
					.Where(x => matcher.IsMatch(x.Key))
					.Sum(x => x.Value);
			// This runs only after the matcher has been applied to every key.
			WildcardMatch.RaiseProjectMessageIfRequired(matcher, unitStringConstant, context);
			return quantity;
		}
	}
}
