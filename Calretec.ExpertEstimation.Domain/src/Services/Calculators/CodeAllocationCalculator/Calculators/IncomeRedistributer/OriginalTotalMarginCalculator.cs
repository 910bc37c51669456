/*
 * Totals the original margin for each non-group resource type. The total is the type's total
 * margin plus its overhead-specific margin total, plus the extra and override direct-item margins
 * that apply to the project. Types without margin results map to 0.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
	public class OriginalTotalMarginCalculator : IOriginalTotalMarginCalculator, IAmACodeAllocationCalculatorDependency
	{
		public Dictionary<ResourceType, decimal> GetOriginalTotalMarginPerResourceType(ICodeSetResourceUsageCalculatorContext context)
		{
			var totalMarginsByResourceType = CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(
                i => i,
                k =>
                {
                    if (!context.MarginResults.ResourceTypeMarginResults.ContainsKey(k))
                    {
                        return 0m;
                    }
                    var tMarResults = context.MarginResults.ResourceTypeMarginResults[k];
                    // Only extra and override entries whose ApplyToItemType is Project are added.
                    // For example, a total of 100, specific 10, project extra 5 and project
                    // override 2 give 117, while a further non-project entry of 7 is ignored.
                    var marginTotal =
                    tMarResults.TotalMargin
                    + tMarResults.OverheadSpecificMarginTotal
                    + tMarResults.DirectItemsExtraMargin.Values
                        .Where(c => c.ApplyToItemType == ApplyMarginToItemType.Project)
                        .Sum(c => c.MarginTotal)
                    + tMarResults.DirectItemsOverrideMargin.Values
                        .Where(c => c.ApplyToItemType == ApplyMarginToItemType.Project)
                        .Sum(c => c.MarginTotal);
                    // A total that IsApproxZero judges near zero is stored as exactly 0, so tiny
                    // leftover amounts do not appear as margin.
                    return marginTotal.IsApproxZero() ? 0m : marginTotal;
                });

			return totalMarginsByResourceType;
		}
	}
}
