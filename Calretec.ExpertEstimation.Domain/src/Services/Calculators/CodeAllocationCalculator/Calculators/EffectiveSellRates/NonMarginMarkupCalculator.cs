/*
 * For one resource type, computes the part of an item's spread values that is not margin. It adds
 * the type's hidden-item, pre-margin adjustment, post-margin adjustment and risk-and-opportunity
 * spreads. Overhead spread is added only when the code set's values are based on spread results.
 * It then adds a share of the spread from unused resource types, in proportion to this type's part
 * of the item's estimated total. Margin spread is left out because ResourceSellRateGenerator
 * handles it separately. The calculator only reads its inputs.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class NonMarginMarkupCalculator : INonMarginMarkupCalculator, IAmACodeAllocationCalculatorDependency
    { 
        public decimal Calculate(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType)
        { 
            decimal factoredSpreadValueFromUnUsedResourceTypes = CalculateFactoredSpreadValueFromUnusedResourceTypes(effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel, effectiveSellRateCalculatorContext.SpreadValueFromUnusedResourceTypes, resourceType);

            decimal nonMarginMarkup = CalculateNonMarginMarkupForResourceType(effectiveSellRateCalculatorContext.SpreadResult, resourceType, factoredSpreadValueFromUnUsedResourceTypes, context.CodeSet.ValuesCalculatedBasedOnSpreadResults);

            return nonMarginMarkup;
        }

        private decimal CalculateNonMarginMarkupForResourceType(ICostScheduleItemSpreadResultCalculationModel spreadResult, ResourceType resourceType, decimal factoredSpreadValueFromUnUsedResourceTypes, bool codeSetValuesCalculatedBasedOnSpreadResults)
        {
            // A resource type missing from any of these dictionaries contributes zero, which is
            // the default value of decimal.
            return spreadResult.HiddenItemSpreadTotalValue.GetValueOrDefault(resourceType)
                   + (codeSetValuesCalculatedBasedOnSpreadResults ? spreadResult.OverheadSpreadTotalValue.GetValueOrDefault(resourceType) : decimal.Zero)
                   + spreadResult.PreMarginAdjustmentSpreadTotalValue.GetValueOrDefault(resourceType) 
                   + spreadResult.PostMarginAdjustmentTotalValue.GetValueOrDefault(resourceType)
                   + spreadResult.RiskAndOpportunitySpreadTotalValue.GetValueOrDefault(resourceType)
                   + factoredSpreadValueFromUnUsedResourceTypes;
        }
         
        private decimal CalculateFactoredSpreadValueFromUnusedResourceTypes(ICostScheduleItemCalculationModel costScheduleItemCalculationModel, decimal spreadValueFromUnusedResourceTypes, ResourceType resourceType)
        { 
            decimal? estimatedTotal = costScheduleItemCalculationModel.EstimatedTotal;
            // A zero estimated total returns zero and avoids dividing by zero. A null total passes
            // this check, but the division on the following line then yields null, which also
            // leads to zero.
            if (estimatedTotal != decimal.Zero)
            { 
                // A type missing from ResourceTypeTotals gives null, which makes the share null
                // and the result zero.
                decimal? resourceTypeTotal = costScheduleItemCalculationModel.ResourceTypeTotals.GetValueOrDefault(resourceType);
                decimal? resourceTypePercentOfEstimatedTotal = resourceTypeTotal / estimatedTotal;
                // Example: a type total of 300 and an estimated total of 1200 give a share of
                // 0.25, so an unused-type spread of 80 contributes 20.
                return resourceTypePercentOfEstimatedTotal.GetValueOrDefault() * spreadValueFromUnusedResourceTypes;
            }
            else
            {
                return decimal.Zero;
            }
        }
    }
}
