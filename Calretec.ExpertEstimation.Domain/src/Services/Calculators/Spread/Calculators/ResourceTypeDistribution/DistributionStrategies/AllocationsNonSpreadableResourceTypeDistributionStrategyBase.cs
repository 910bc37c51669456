/*
 * Narrows which resource types count as having no direct total before the shared non-spreadable
 * distribution runs, for spreads by resource type content where allocations do not receive the
 * normal spread. It merges the direct totals with and without sell rates. For each type it
 * subtracts the amounts held in two pools chosen by the subclass, then passes the types left at
 * zero to the base ExecuteInternal. Subclasses supply those two pools through the abstract
 * selectors.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public abstract class AllocationsNonSpreadableResourceTypeDistributionStrategyBase : NonSpreadableResourceTypeDistributionStrategyBase
    {
        protected AllocationsNonSpreadableResourceTypeDistributionStrategyBase(
            ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
            : base(spreadCalculatorProjectMessageCreator)
        { }

        protected override void ExecuteInternal(ISpreadCalculatorContext context, IEnumerable<ResourceType> resourceTypesWithoutDirectTotal)
        {
            // Any other calculation type, or allocations taking the normal spread, leaves this
            // strategy doing nothing, so the base step is not run at all.
            if (context.SpreadCalculatorSettings.SpreadCalculationType != SpreadCalculationType.ResourceTypeContent || context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread)
                return;

            var combinedDirectResults = new List<IReadOnlyDictionary<ResourceType, decimal>>{
                context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals,
                context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals
            }.CombineResourceTypeTotalCollections();

            // The list handed in by the caller is not used past this point; this recomputed list
            // replaces it.
            var extendedResourceTypesWithoutDirectTotal = GetResourceTypesWithoutDirectTotalAfterAllocations(
                combinedDirectResults,
                DirectTotalReceivingSpecificAllocation(context.Pools),
                DirectTotalExcludedFromSpread(context.Pools));

            base.ExecuteInternal(context, extendedResourceTypesWithoutDirectTotal);
        }

        protected IEnumerable<ResourceType> GetResourceTypesWithoutDirectTotalAfterAllocations(
            IReadOnlyDictionary<ResourceType, decimal> directResourceTypeTotals,
            ISpreadPool directTotalWithSpecificAllocationsPool,
            ISpreadPool directTotalExcludedFromSpreadPool)
        {
            // Keeps the types whose direct total is used up exactly by the two pools. A type
            // missing from either pool counts as 0 there. Example: direct 100, specific allocation
            // 60 and excluded 40 leaves 0, so the type is kept although its direct total is not
            // zero.
            return directResourceTypeTotals
                .Where(t =>
                {
                    decimal lcHiddenQty = directTotalWithSpecificAllocationsPool.ResourceTypeTotals.ContainsKey(t.Key) ? directTotalWithSpecificAllocationsPool.ResourceTypeTotals[t.Key] : 0;
                    decimal lcHiddenNotSpreadableQty = directTotalExcludedFromSpreadPool.ResourceTypeTotals.ContainsKey(t.Key) ? directTotalExcludedFromSpreadPool.ResourceTypeTotals[t.Key] : 0;
                    return (t.Value - lcHiddenQty - lcHiddenNotSpreadableQty).IsZero();
                })
                .Select(t => t.Key)
                .ToList();
        }

        protected abstract Func<ISpreadPools, ISpreadPool> DirectTotalReceivingSpecificAllocation { get; }
        protected abstract Func<ISpreadPools, ISpreadPool> DirectTotalExcludedFromSpread { get; }
    }
}
