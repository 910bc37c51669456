/*
 * Fills the overhead pool with each resource type's overhead cost total, escalated or not
 * according to the context flag. It records units and carbon factors per resource type from
 * overhead usage, with allocated usage taken out. Specifically allocated overhead goes to a
 * separate pool. That pool also receives the allocated items' escalation when escalation is
 * factored in. The pool's starting totals are captured last.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class IgnoreSellRatesOnResourcesOverheadSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            var totalPerResourceTypes = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => context.IsEscalationFactoredInSpreading ? v.Value.OverheadTotalIncludingEscalation : v.Value.OverheadTotal);

            context.Pools.Overhead.Pool.AddResourceTypeValueToPool(totalPerResourceTypes);

            // Allocated overhead usage is excluded, so units and carbon factors cover only usage
            // left for general spreading.
            var resourceUsage = CreateResourceUsageExcludingAllocations(generationContext.OverheadItemResourceUsage, generationContext.AllocatedOverheadResourceUsage);

            context.Pools.Overhead.PoolUnitsPerResourceType = generationContext.ResourceUsageCalc.UnitsPerResourceType(resourceUsage)
                                                                                                .AsReadOnly();

            context.Pools.Overhead.PoolCarbonFactorsPerResourceType = generationContext.ResourceUsageCalc.CarbonFactorsPerResourceType(resourceUsage)
                                                                                                           .AsReadOnly();

            context.Pools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(generationContext.AllocatedOverheadTotalPerResourceType);

            if (context.IsEscalationFactoredInSpreading)
            {
                // The escalation added here goes only to the specific-allocation pool. The general
                // pool already has its escalation through the escalated totals chosen above.
                context.Pools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(generationContext.AllocatedOverheadItemEscalation);
            }

            // Runs after every addition, so the captured totals include any escalation.
            context.Pools.Overhead.SetInitialPoolResourceTypeTotals();
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    }
}
