/*
 * Fills the direct pool's bucket for resources without sell rates with each resource type's direct
 * cost total, escalated or not according to the context flag. It then hands that same direct pool
 * to the injected populator that handles direct totals excluded from pools. The strategy reports
 * the ignore-sell-rates mode.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class IgnoreSellRatesOnResourcesDirectSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        private readonly IDirectTotalExcludedFromPoolSpreadPopulator _directTotalExcludedFromPoolSpreadPopulator;

        public IgnoreSellRatesOnResourcesDirectSpreadPoolGenerator(IDirectTotalExcludedFromPoolSpreadPopulator directTotalExcludedFromPoolSpreadPopulator)
        {
            _directTotalExcludedFromPoolSpreadPopulator = directTotalExcludedFromPoolSpreadPopulator;
        }

        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // The escalated direct total is used only when escalation is factored into spreading,
            // so the pool amounts match that flag. There is one entry for every resource type in
            // the estimated costs.
            var totalPerResourceTypes = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => context.IsEscalationFactoredInSpreading ? v.Value.DirectTotalIncludingEscalation : v.Value.DirectTotal);

            context.Pools.Direct.ResourcesWithoutSellRates.AddResourceTypeValueToPool(totalPerResourceTypes);

            // Runs after the bucket is filled and receives the direct pool that the previous step
            // added to.
            _directTotalExcludedFromPoolSpreadPopulator.PopulateDirectTotalExcludedFromPools(context, context.Pools.Direct);
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    }
}
