/*
 * Moves the hidden-item direct totals out of the direct pool's bucket for resources without sell
 * rates and into the hidden-item pool. It records units and carbon factors per resource type,
 * using hidden-item usage with specifically allocated usage taken out, and fills a separate
 * specific-allocation pool. When escalation is factored in, the hidden-item escalation is moved
 * between the same two pools. The pool's starting totals are captured last, once every addition is
 * done.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class IgnoreSellRatesOnResourcesHiddenSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            context.Pools.HiddenItem.Pool.AddResourceTypeValueToPool(generationContext.HiddenDirectTotal);
            // The removal uses the same amounts added on the line above, so the sum across the two
            // pools does not change.
            context.Pools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(generationContext.HiddenDirectTotal);

            // Allocated hidden-item usage is excluded, so the units and carbon factors below cover
            // only usage that is not specifically allocated.
            var resourceUsage = CreateResourceUsageExcludingAllocations(generationContext.HiddenDirectItemResourceUsage, generationContext.AllocatedHiddenItemResourceUsage);

            context.Pools.HiddenItem.PoolUnitsPerResourceType = generationContext.ResourceUsageCalc.UnitsPerResourceType(resourceUsage)
                                                                                                .AsReadOnly();

            context.Pools.HiddenItem.PoolCarbonFactorsPerResourceType = generationContext.ResourceUsageCalc.CarbonFactorsPerResourceType(resourceUsage)
                                                                                                           .AsReadOnly();

            // Specifically allocated totals go to their own pool, apart from the general
            // hidden-item pool filled above.
            context.Pools.HiddenItem.SpecificAllocationPool.AddResourceTypeValueToPool(generationContext.AllocatedHiddenItemTotalPerResourceType);

            if (context.IsEscalationFactoredInSpreading)
            {
                // Escalation makes the same transfer as the base total, out of the direct bucket
                // and into the hidden-item pool.
                context.Pools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(generationContext.HiddenDirectTotalEscalation);
                context.Pools.HiddenItem.Pool.AddResourceTypeValueToPool(generationContext.HiddenDirectTotalEscalation);
            }

            // Called after the escalation step, so the recorded starting totals include escalation
            // when it applies.
            context.Pools.HiddenItem.SetInitialPoolResourceTypeTotals();
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    }
}
