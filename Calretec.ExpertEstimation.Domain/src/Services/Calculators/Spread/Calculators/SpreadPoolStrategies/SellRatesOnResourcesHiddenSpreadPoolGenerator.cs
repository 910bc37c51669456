/*
 * Fills the hidden-item pools for the sell-rates-on-resources mode from usage and totals held in
 * the generation context. The main hidden pool gets sell-rate margin totals computed from hidden
 * item usage, plus hidden direct totals and escalation. Units and carbon factors per resource type
 * come from the same usage with allocated usage taken out. Allocated totals and their sell-rate
 * margins go to the separate specific allocation pool, and SetInitialPoolResourceTypeTotals is
 * called last.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    /// <summary>
    /// Generator class implementation for spreading of "Sell Rates On Resources" - hidden pool type
    /// </summary>
    public class SellRatesOnResourcesHiddenSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // The margin is computed from hidden item usage with the sell-rate type taken from the
            // calculator settings.
            var directTotalWithSellRates = generationContext.ResourceUsageCalc
                .GetBaseResourceTypeMarginTotalsWithSellRates(generationContext.HiddenDirectItemResourceUsage,
                    context.SpreadCalculatorSettings.CalculateResourceSellRateType);
            
            context.Pools.HiddenItem.Pool.AddResourceTypeValueToPool(directTotalWithSellRates);
            context.Pools.HiddenItem.Pool.AddResourceTypeValueToPool(generationContext.HiddenDirectTotal);
            // Hidden escalation is added here without checking IsEscalationFactoredInSpreading.
            context.Pools.HiddenItem.Pool.AddResourceTypeValueToPool(generationContext.HiddenDirectTotalEscalation);

            // Allocated usage is taken out first, so that units and carbon factors describe only
            // the usage that is not allocated to specific items.
            ResourceUsage usageForUnitCalc = CreateResourceUsageExcludingAllocations(
                generationContext.HiddenDirectItemResourceUsage,
                generationContext.AllocatedHiddenItemResourceUsage);

            // Both per-type results are stored as read-only collections on the hidden pool.
            context.Pools.HiddenItem.PoolUnitsPerResourceType = generationContext.ResourceUsageCalc.UnitsPerResourceType(usageForUnitCalc).AsReadOnly();
            context.Pools.HiddenItem.PoolCarbonFactorsPerResourceType = generationContext.ResourceUsageCalc.CarbonFactorsPerResourceType(usageForUnitCalc).AsReadOnly();


            context.Pools.HiddenItem.SpecificAllocationPool.AddResourceTypeValueToPool(generationContext
                .AllocatedHiddenItemTotalPerResourceType);
            
            context.Pools.HiddenItem.SpecificAllocationPool.AddResourceTypeValueToPool(generationContext
                .AllocatedHiddenItemTotalResourceSellRateMarginPerResourceType);

            // Called once, after both the main pool and the specific allocation pool are filled.
            context.Pools.HiddenItem.SetInitialPoolResourceTypeTotals();
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
