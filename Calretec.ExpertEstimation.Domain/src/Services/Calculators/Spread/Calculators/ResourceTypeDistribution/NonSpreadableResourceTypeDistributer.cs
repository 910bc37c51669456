/*
 * Finds the resource types that have no direct total and hands that list to every registered
 * distribution strategy in turn. It first merges the direct totals with and without sell rates.
 */
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution
{
    public class NonSpreadableResourceTypeDistributer : INonSpreadableResourceTypeDistributer
    {
        private readonly IEnumerable<INonSpreadableResourceTypeDistributionStrategy> _strategies;

        public NonSpreadableResourceTypeDistributer(IEnumerable<INonSpreadableResourceTypeDistributionStrategy> strategies)
        {
            _strategies = strategies;
        }

        public void DistributeNonSpreadableResourceTypes(ISpreadCalculatorContext context)
        {
            var combinedDirectResults = new List<IReadOnlyDictionary<ResourceType, decimal>>{
                context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals,
                context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals
            }.CombineResourceTypeTotalCollections();

            // When every type has a direct total, or none does, there is nothing to redistribute
            // and no strategy runs. An empty merge also returns here, because All is true for no
            // elements.
            if (combinedDirectResults.All(t => !t.Value.IsZero()) || combinedDirectResults.All(t => t.Value.IsZero()))
                return;

            var resourceTypesWithoutDirectTotal = combinedDirectResults.Where(r => r.Value.IsZero()).Select(r => r.Key).ToList();

            // Every strategy receives the same list instance.
            _strategies.ForEach(s => s.Execute(context, resourceTypesWithoutDirectTotal));
        }
    }
}
