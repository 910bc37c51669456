/*
 * Sums the spread values that fall on resource types with no cost on the item, for redistribution.
 * A non-group resource type counts as unused when its total is null or zero. For every such type,
 * the hidden-item, overhead, risk-and-opportunity, pre-margin adjustment, margin and post-margin
 * adjustment spreads are added together. If every type has a total, the result is zero.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class UnusedResourceTypeSpreadTotalCalculator : IUnusedResourceTypeSpreadTotalCalculator, IAmACodeAllocationCalculatorDependency
    {
        public decimal Calculate(ICostScheduleItemCalculationModel costScheduleItemCalculationModel, ICostScheduleItemSpreadResultCalculationModel spreadResult)
        {
            // A type missing from ResourceTypeTotals gives null, so it is counted as unused.
            ResourceType[] unUsedResourceTypes = CommonConstants.NonGroupResourceTypes.Where(rt => costScheduleItemCalculationModel.ResourceTypeTotals.GetValueOrDefault(rt).IsNullOrZero()).ToArray();

            decimal hiddenItemSpread = unUsedResourceTypes.Sum(rt => spreadResult.HiddenItemSpreadTotalValue.GetValueOrDefault(rt));
            decimal overheadSpread = unUsedResourceTypes.Sum(rt => spreadResult.OverheadSpreadTotalValue.GetValueOrDefault(rt));
            decimal riskAndOpportunitySpread = unUsedResourceTypes.Sum(rt => spreadResult.RiskAndOpportunitySpreadTotalValue.GetValueOrDefault(rt));
            decimal preMarginAdjustmentSpread = unUsedResourceTypes.Sum(rt => spreadResult.PreMarginAdjustmentSpreadTotalValue.GetValueOrDefault(rt));
            // This total also includes margin and always includes overhead, unlike the per-type
            // non-margin sum, which drops margin and adds overhead only under a code set flag.
            decimal marginSpread = unUsedResourceTypes.Sum(rt => spreadResult.MarginSpreadTotalValue.GetValueOrDefault(rt));
            decimal postMarginAdjustmentSpread = unUsedResourceTypes.Sum(rt => spreadResult.PostMarginAdjustmentTotalValue.GetValueOrDefault(rt));

            return hiddenItemSpread + overheadSpread + riskAndOpportunitySpread + preMarginAdjustmentSpread + marginSpread + postMarginAdjustmentSpread;
        }
    }
}
