/*
 * Configures the allocation-aware strategy for the hidden item: the hidden item pool is spread,
 * and the totals to adjust merge the hidden pool with its specific allocation pool.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class HiddenIgnoredByAllocationsNonSpreadableResourceTypeDistributionStrategy : AllocationsNonSpreadableResourceTypeDistributionStrategyBase
    {
        public HiddenIgnoredByAllocationsNonSpreadableResourceTypeDistributionStrategy(
            ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
            : base(spreadCalculatorProjectMessageCreator)
        { }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.HiddenItem.Pool;
        /// <summary>
        /// Merging both collections makes the adjusted totals include amounts held by specific
        /// hidden allocations as well as the hidden pool itself.
        /// </summary>
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust =>
            p => new[] { p.HiddenItem.Pool.ResourceTypeTotals, p.HiddenItem.SpecificAllocationPool.ResourceTypeTotals }.CombineResourceTypeTotalCollections();

        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => p => p.HiddenItem;

        /// <summary>
        /// The base class subtracts these two pools from each direct total. A type whose direct
        /// amount is all allocated to, or excluded from, the hidden item spread is therefore
        /// treated as having no direct total.
        /// </summary>
        protected override Func<ISpreadPools, ISpreadPool> DirectTotalReceivingSpecificAllocation => p => p.DirectTotalReceivingSpecificHiddenAllocation;
        protected override Func<ISpreadPools, ISpreadPool> DirectTotalExcludedFromSpread => p => p.Direct.DirectTotalExcludedFromHiddenItemSpread;

    }
}
