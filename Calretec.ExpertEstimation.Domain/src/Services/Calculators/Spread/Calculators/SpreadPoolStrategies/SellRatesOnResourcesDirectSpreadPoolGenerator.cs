/*
 * Builds the direct spreading pools for the sell-rates-on-resources mode. Generate makes four
 * per-resource-type maps from the project's estimated costs and fills two direct pools, one with
 * totals without sell rates and one with totals with sell rates. Each pool gets its direct totals,
 * then escalation only when the context factors it in, and then has the hidden direct amounts from
 * the generation context taken out. The injected populator runs last, after both pools are
 * settled.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    /// <summary>
    /// Generator class implementation for spreading of "Sell Rates On Resources" - direct pool type
    /// </summary>
    public class SellRatesOnResourcesDirectSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        /// <summary>
        /// Injected once and called only at the end of Generate, with the direct pools of the same
        /// context.
        /// </summary>
        private readonly IDirectTotalExcludedFromPoolSpreadPopulator _directTotalExcludedFromPoolSpreadPopulator;

        public SellRatesOnResourcesDirectSpreadPoolGenerator(IDirectTotalExcludedFromPoolSpreadPopulator directTotalExcludedFromPoolSpreadPopulator)
        {
            _directTotalExcludedFromPoolSpreadPopulator = directTotalExcludedFromPoolSpreadPopulator;
        }
        
        /// <summary>
        /// This generator, like the hidden, margin, overhead and post-adjustment ones shown here,
        /// reports SellRatesOnResources as its mode.
        /// </summary>
        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;

        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // Values are cast to decimal? so that all four maps have the one dictionary type the
            // pool methods take, keyed by resource type.
            var directTotalResources = context.ProjectEstimatedCosts.ResourceTypeCosts
                .ToDictionary(k => k.Key, r => (decimal?)r.Value.DirectTotalWithoutSellRates);

            // Escalation is summed across resource folders for each type, so folders holding 10
            // and 5 give 15, and a type with no folders gives 0.
            var directEscalationTotalResources = context.ProjectEstimatedCosts.ResourceTypeCosts
                .ToDictionary(k => k.Key, r => (decimal?)r.Value.ResourceFolderDirectEscalationTotalsWithoutSellRates.Values.Sum());
            
            var directTotalResourcesWithSellRates = context.ProjectEstimatedCosts.ResourceTypeCosts
                .ToDictionary(k => k.Key, v => (decimal?)v.Value.DirectTotalWithSellRates);
            
            var directEscalationTotalResourcesWithSellRates = context.ProjectEstimatedCosts.ResourceTypeCosts
                .ToDictionary(k => k.Key, r => (decimal?)r.Value.ResourceFolderDirectEscalationTotalsWithSellRates.Values.Sum());

            context.Pools.Direct.ResourcesWithoutSellRates.AddResourceTypeValueToPool(directTotalResources);
            
            // All four maps are built in every case, but the two escalation maps are only used
            // when this flag is set.
            if (context.IsEscalationFactoredInSpreading)
                context.Pools.Direct.ResourcesWithoutSellRates.AddResourceTypeValueToPool(directEscalationTotalResources);
            
            // The hidden amounts are removed after the additions. A type with direct 100,
            // escalation 10 (when factored in), hidden 30 and hidden escalation 3 ends at 77 in
            // this pool.
            context.Pools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(generationContext.HiddenDirectTotalFromResourcesWithoutSellRates); 
            context.Pools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(generationContext.HiddenDirectTotalEscalationFromResourcesWithoutSellRates);
            
            // The with-sell-rates pool goes through the same add-then-remove steps, using its own
            // cost fields and its own hidden amounts.
            context.Pools.Direct.ResourcesWithSellRates.AddResourceTypeValueToPool(directTotalResourcesWithSellRates);
            
            if (context.IsEscalationFactoredInSpreading)
                context.Pools.Direct.ResourcesWithSellRates.AddResourceTypeValueToPool(directEscalationTotalResourcesWithSellRates);
            
            context.Pools.Direct.ResourcesWithSellRates.RemoveResourceTypeValueFromPool(generationContext.HiddenDirectTotalFromResourcesWithSellRates); 
            context.Pools.Direct.ResourcesWithSellRates.RemoveResourceTypeValueFromPool(generationContext.HiddenDirectTotalEscalationFromResourcesWithSellRates);

            // At this point, we have a populated direct pool and we can try to satisfy the
            // excludeFromPool requests and modify the pool state accordingly
            _directTotalExcludedFromPoolSpreadPopulator.PopulateDirectTotalExcludedFromPools(context, context.Pools.Direct);
        }
    }
}
