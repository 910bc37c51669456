/*
 * Scales a pool's carbon factors onto one item's spread result, resource type by resource type.
 * The two delegates choose which value and carbon-factor dictionaries on the result are read and
 * written, so one routine can serve different spread kinds. For each non-group resource type, the
 * pool's factors are multiplied by the item's share of the pool. With ResourceTypeContent that
 * share is worked out per resource type; otherwise it is one share across all types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;

public sealed class SpreadCarbonFactorsCalculator : ISpreadCarbonFactorsCalculator
{
    public void CalculateSpreadPoolCarbonFactors(
        IItemSpreadResult result,
        Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> spreadValueByResourceType,
        Func<IItemSpreadResult, IDictionary<ResourceType, IDictionary<Guid, decimal>>> spreadCarbonFactorsByResourceType,
        ISpreadPoolWithSpecificAllocations pool,
        SpreadCalculationType spreadType
    )
    {
        var spreadValues = spreadValueByResourceType(result);
        var spreadCarbonFactors = spreadCarbonFactorsByResourceType(result);
        // By default, the share is the item's total over all types divided by the pool's total
        // excluding allocations, and a null item total counts as 0.
        var sum = pool.InitialPoolResourceTypeTotalsExcludingAllocations.Values.Sum();
        var resourceTypeSum = spreadValues.Values.Sum() ?? 0;
        
        foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
        {
            if (!spreadValues.ContainsKey(resourceType))
            {
                // This writes a zero entry into the dictionary the delegate returned, so missing
                // types show up there afterwards.
                spreadValues[resourceType] = 0;
            }

            if (spreadType == SpreadCalculationType.ResourceTypeContent)
            {
                sum = pool.InitialPoolResourceTypeTotals[resourceType].IsZero() ? 0 : pool.InitialPoolResourceTypeTotals[resourceType];
                resourceTypeSum = spreadValues[resourceType].IsNullOrZero() ? 0 : spreadValues[resourceType].GetValueOrDefault();
            }

            // A pool total near zero, or a pool with no factors for this type, gives an empty
            // dictionary instead of dividing by zero.
            if (sum.IsApproxZero() || !pool.PoolCarbonFactorsPerResourceType.TryGetValue(resourceType, out var carbonFactorsPoolItems))
            {

                spreadCarbonFactors[resourceType] = new Dictionary<Guid, decimal>();
                continue;
            }

            // Example: an item share of 25 in a pool of 100 gives 0.25, so a pool factor of 8
            // becomes 2.
            var typePercentage = resourceTypeSum / sum;

            spreadCarbonFactors[resourceType] = carbonFactorsPoolItems.ToDictionaryWithCapacity(
                k => k.Key,
                v => v.Value * typePercentage
            );
        }
    }
}
