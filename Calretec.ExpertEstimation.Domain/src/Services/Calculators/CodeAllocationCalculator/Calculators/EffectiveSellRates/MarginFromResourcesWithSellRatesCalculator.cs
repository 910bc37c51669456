/*
 * For one resource type, measures the margin that resources with their own sell rate already earn
 * on this item. It walks the item's resource quantities and handles each resource of that type
 * that has both a sell rate and a calculation result. The resource's margin, (sell rate −
 * calculated rate) × quantity, is added to the type context's TotalMargin. The resource's cost is
 * removed from CostTotalExcludingResourcesWithSellRates. The type context is updated in place and
 * nothing is returned.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class MarginFromResourcesWithSellRatesCalculator : IMarginFromResourcesWithSellRatesCalculator, IAmACodeAllocationCalculatorDependency
    { 
        public void Calculate(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, IResourceSellRatesForResourceTypeCalculatorContext resourceSellRatesForResourceTypeCalculatorContext)
        {  
            // In this mode no margin is attributed to resource sell rates, so TotalMargin stays
            // zero and the cost total keeps its starting value.
            if(context.ProjectSellRateMode == CalculateResourceSellRateMode.ExclusivelySellRatesOnResources)
                return;

            foreach(KeyValuePair<Guid, decimal> kvp in effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.ResourceUsage.ResourceQuantities)
            {
                // Ids missing from ResourcesById, resources that are not IBaseResource, resources
                // of another type, and resources without a sell rate or result are all skipped
                // without error.
                if(context.ResourcesById.TryGetValue(kvp.Key, out IUpdatableResource resource))
                {
                    if(resource is IBaseResource baseResource)
                    {
                        if(baseResource.ResourceType == resourceSellRatesForResourceTypeCalculatorContext.ResourceType)
                        {
                            if(baseResource.SellRate.HasValue &&
                               context.ResourceResultsById.TryGetValue(kvp.Key, out IResourceCalculationResultSummary resourceResult))
                            {
                                // Example: quantity 10, calculated rate 5 and sell rate 8 give
                                // cost 50 and sell 80. Margin 30 is added to TotalMargin and 50 is
                                // taken off the cost total.
                                decimal calculateCostValue = resourceResult.CalculatedRate * kvp.Value;
                                decimal sellValue = baseResource.SellRate.Value * kvp.Value;
                                decimal marginValue = sellValue - calculateCostValue;

                                resourceSellRatesForResourceTypeCalculatorContext.TotalMargin += marginValue;
                                resourceSellRatesForResourceTypeCalculatorContext.CostTotalExcludingResourcesWithSellRates -= calculateCostValue; 
                            }
                        }
                    }
                }
            } 
        }
    }
}
