/*
 * Turns the current sell rates of one resource type into rates that include margin. A per-type
 * context starts with the type's cost total minus escalation. The margin calculator then removes
 * the cost of resources that have their own sell rate and records the margin they already earn.
 * The type's margin spread, minus that recorded margin, is divided by the remaining cost to give a
 * margin factor. Each resource of the type then either takes its own sell rate or has its current
 * rate scaled by one plus the factor. Per-unit escalation is added when escalation is included in
 * the sell value. The margin calculator must run before the factor is derived, because it changes
 * the per-type context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class ResourceSellRateGenerator : IResourceSellRateGenerator, IAmACodeAllocationCalculatorDependency
    {
        private readonly IMarginFromResourcesWithSellRatesCalculator _marginFromResourcesWithSellRatesCalculator;  

        public ResourceSellRateGenerator(
            IMarginFromResourcesWithSellRatesCalculator marginFromResourcesWithSellRatesCalculator
            )
        {
            _marginFromResourcesWithSellRatesCalculator = marginFromResourcesWithSellRatesCalculator;  
        }

        /// <summary>
        /// Generates resource sell rates for a resource type by calculating the margin based on sell rates of resources and applying it to the blended overall margin.
        /// </summary>
        public void GenerateResourceSellRatesForResourceType(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType)
        { 
            IUpdatableResource[] resources = effectiveSellRateCalculatorContext.GetResourcesForType(resourceType);
             
            // When the type has no resources, nothing is calculated and no rate changes.
            if(resources.IsNullOrEmpty())
                return;
              
            ResourceSellRatesForResourceTypeCalculatorContext resourceSellRatesForResourceTypeContext = new ResourceSellRatesForResourceTypeCalculatorContext(effectiveSellRateCalculatorContext, resourceType); 
             
            _marginFromResourcesWithSellRatesCalculator.Calculate(context, effectiveSellRateCalculatorContext, resourceSellRatesForResourceTypeContext);

            // Margin that resources with their own sell rates already earn is subtracted, so it is
            // not spread a second time over the other resources.
            decimal marginTotalFromResourcesWithoutSellRates = GenerateMarginTotalFromResourcesWithoutSellRates(resourceType, effectiveSellRateCalculatorContext, resourceSellRatesForResourceTypeContext);

            // Example: a type total of 1000 with no escalation, and one resource with a sell rate
            // of 40, calculated rate 30 and quantity 10. Its margin is 100 and the cost total
            // drops to 700. With a margin spread of 240, the remaining 140 divided by 700 gives a
            // factor of 0.2.
            decimal marginFactor = GenerateMarginFactor(resourceSellRatesForResourceTypeContext, marginTotalFromResourcesWithoutSellRates); 

            foreach(IUpdatableResource resource in resources)
            {
                GenerateInitialSellRateForResource(context, effectiveSellRateCalculatorContext, resource, marginFactor);
            }
        }

        private void GenerateInitialSellRateForResource(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext,
                                                               IUpdatableResource resource, decimal marginFactor)
        {  
            // When the id is absent, resourceQuantity stays 0, and that later makes the escalation
            // step skip this resource.
            bool isResourcePresentInCostScheduleItemResources = effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.ResourceUsage.ResourceQuantities.TryGetValue(resource.Id, out decimal resourceQuantity);
            
            // A resource's own sell rate is written through AddOrUpdate even when the item does
            // not use it, replacing its current rate instead of scaling it.
            if(context.ProjectSellRateMode != CalculateResourceSellRateMode.ExclusivelySellRatesOnResources 
               && resource is IUpdatableBaseResource baseResource
               && baseResource.SellRate.HasValue)
            {
                effectiveSellRateCalculatorContext.CurrentResourceSellRates.AddOrUpdate(baseResource.Id, baseResource.SellRate.Value);
            }
            else
            {
                // Resources without their own sell rate that the item does not use are skipped
                // entirely, including the escalation step.
                if (!isResourcePresentInCostScheduleItemResources)
                {
                    return; 
                }

                // Adding rate × factor scales the rate by one plus the factor; for example, 50
                // with a factor of 0.2 becomes 60. The indexer read needs the id to be present in
                // CurrentResourceSellRates.
                decimal factoredResourceSellRate = effectiveSellRateCalculatorContext.CurrentResourceSellRates[resource.Id] * marginFactor;
                effectiveSellRateCalculatorContext.CurrentResourceSellRates[resource.Id] += factoredResourceSellRate;
            } 
              
            AddEscalationToResourceEffectiveSellRate(context, effectiveSellRateCalculatorContext, resourceQuantity, resource.Id);
        }
         
        private void AddEscalationToResourceEffectiveSellRate(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, decimal resourceQuantity, Guid resourceId)
        {
            if(!context.EscalationIncludedInSell)
                return;

            // A zero quantity returns here, before the per-unit division below.
            if(resourceQuantity.IsZero()) 
                return;

            decimal resourceEscalationValue = effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.GetResourceEscalationValue(resourceId);
            if(resourceEscalationValue.IsZero())
                return;

            // Example: escalation of 30 over 10 units adds 3 to the rate.
            decimal escalationRatePerUnit = resourceEscalationValue / resourceQuantity;

            effectiveSellRateCalculatorContext.CurrentResourceSellRates[resourceId] += escalationRatePerUnit;
        }

        private decimal GenerateMarginFactor(IResourceSellRatesForResourceTypeCalculatorContext resourceSellRatesForResourceTypeContext, decimal marginTotalFromResourcesWithoutSellRates)
        {
            // When the remaining cost is approximately zero, the division is avoided and a factor
            // of one is returned.
            if(!resourceSellRatesForResourceTypeContext.CostTotalExcludingResourcesWithSellRates.IsApproxZero())
            {
                return marginTotalFromResourcesWithoutSellRates / resourceSellRatesForResourceTypeContext.CostTotalExcludingResourcesWithSellRates;
            }

            return decimal.One;
        }

        private decimal GenerateMarginTotalFromResourcesWithoutSellRates(ResourceType resourceType, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, IResourceSellRatesForResourceTypeCalculatorContext resourceSellRatesForResourceTypeCalculatorContext)
        { 
            // A type missing from MarginSpreadTotalValue counts as zero, which makes the result
            // minus the recorded margin.
            return (effectiveSellRateCalculatorContext.SpreadResult.MarginSpreadTotalValue.GetValueOrDefault(resourceType)) - resourceSellRatesForResourceTypeCalculatorContext.TotalMargin;
        }
    }
}
