/*
 * Fills the overhead pools for the sell-rates-on-resources mode. The main pool gets each resource
 * type's overhead cost total plus its overhead margin with sell rates. Units and carbon factors
 * per type come from overhead usage with allocated usage removed. Allocated overhead totals, their
 * sell-rate margins and, when escalation is factored in, allocated escalation go to the specific
 * allocation pool, and SetInitialPoolResourceTypeTotals is called last.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    /// <summary>
    /// Generator class implementation for spreading of "Sell Rates On Resources" - overhead pool type
    /// </summary>
    public class SellRatesOnResourcesOverheadSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // The flag picks one field per entry, so the pool gets either the total including
            // escalation or the plain total, never both. The direct generator instead adds
            // escalation as a separate step.
            var overheadTotalResources = context.ProjectEstimatedCosts.ResourceTypeCosts
                .ToDictionary(k => k.Key, v => context.IsEscalationFactoredInSpreading ? (decimal?)v.Value.OverheadTotalIncludingEscalation : (decimal?)v.Value.OverheadTotal);

            context.Pools.Overhead.Pool.AddResourceTypeValueToPool(overheadTotalResources);

            var overheadTotalMargins = context.ProjectMarginResults.ResourceTypeMarginResults
                .ToDictionary(k => k.Key, v => (decimal?)v.Value.OverheadMarginTotalWithSellRates);

            // The margin generator removes this same OverheadMarginTotalWithSellRates from the
            // margin pool, so the amount ends up here instead.
            context.Pools.Overhead.Pool.AddResourceTypeValueToPool(overheadTotalMargins);

            // Allocated overhead usage is excluded, so units and carbon factors cover only
            // unallocated overhead usage.
            ResourceUsage usageForUnitCalc = CreateResourceUsageExcludingAllocations(
                generationContext.OverheadItemResourceUsage, 
                generationContext.AllocatedOverheadResourceUsage);

            context.Pools.Overhead.PoolUnitsPerResourceType = generationContext.ResourceUsageCalc
                .UnitsPerResourceType(usageForUnitCalc).AsReadOnly();
            context.Pools.Overhead.PoolCarbonFactorsPerResourceType = generationContext.ResourceUsageCalc
                .CarbonFactorsPerResourceType(usageForUnitCalc).AsReadOnly();

            context.Pools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(
                generationContext.AllocatedOverheadTotalPerResourceType);
            context.Pools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(generationContext
                .AllocatedOverheadTotalResourceSellRateMarginPerResourceType);

            // This matches the choice at the overhead total: allocated escalation enters only when
            // escalation is included there.
            if (context.IsEscalationFactoredInSpreading)
            {
                context.Pools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(
                    generationContext.AllocatedOverheadItemEscalation);
            }

            // Runs after every addition to both overhead pools.
            context.Pools.Overhead.SetInitialPoolResourceTypeTotals();
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
