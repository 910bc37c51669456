/*
 * Computes the original overhead-item margin for each non-group resource type from the context's
 * margin results. The margin is the project overhead cost margins, plus the resource-folder
 * overhead margin totals without sell rates, plus the overhead-specific margin total, plus
 * escalation margins when escalation is included in sell. Types with no margin results map to 0.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
	public class OriginalOverheadItemMarginCalculator : IOriginalOverheadItemMarginCalculator, IAmACodeAllocationCalculatorDependency
	{
		public Dictionary<ResourceType, decimal> GetOriginalOverheadItemMarginPerResourceType(ICodeSetResourceUsageCalculatorContext context)
		{
			var overheadItemMargins = CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(
				i => i,
				k =>
				{
					if (!context.MarginResults.ResourceTypeMarginResults.TryGetValue(k, out var resTypeMarginResults))
					{
						return 0m;
					}

					var totalCostMargin = resTypeMarginResults.ProjectMarginResults.Sum(item => item.OverheadTotalCostMargin);
					// Null folder values are skipped, and GetValueOrDefault turns a null sum into
					// 0.
					var resourceFolderOverheadMarginTotal = resTypeMarginResults.ResourceFolderOverheadMarginTotalsWithoutSellRates
						.SumNonNullValues(s => s.Value)
						.GetValueOrDefault();
					var specificMarginTotal = resTypeMarginResults.OverheadSpecificMarginTotal;
					var escalationValue = GetEscalationValue(context, resTypeMarginResults);
					// For example, a project margin of 100, folder margin of 20, specific margin
					// of 5 and escalation of 5 give 130.
					return totalCostMargin + resourceFolderOverheadMarginTotal + specificMarginTotal + escalationValue;
				}
			);

			return overheadItemMargins;
		}

		/// <summary>
		/// Both escalation sums are computed first but discarded unless escalation is included in
		/// sell. For example, project escalation 3 plus folder escalation 2 gives 5 when included
		/// and 0 otherwise.
		/// </summary>
		private static decimal GetEscalationValue(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceTypeMarginCalculationResultContext resTypeMarginResults)
		{
			var escalationMarginTotal = resTypeMarginResults.ProjectMarginResults.Sum(item => item.OverheadEscalationTotalCostMargin);
			var escalationResourceFolderMarginTotal = resTypeMarginResults.ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates
				.SumNonNullValues(s => s.Value)
				.GetValueOrDefault();

			if (!context.EscalationIncludedInSell)
			{
				return 0m;
			}
			return escalationMarginTotal + escalationResourceFolderMarginTotal;
		}

	}
}
