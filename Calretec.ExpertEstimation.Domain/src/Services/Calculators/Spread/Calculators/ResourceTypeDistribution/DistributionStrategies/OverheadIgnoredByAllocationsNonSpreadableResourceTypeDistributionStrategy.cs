/*
 * Points the allocation-aware strategy base at the overhead pool. It reads totals from both the
 * overhead pool and its specific allocation pool. It also supplies the two extra selectors that
 * the base requires: the direct total that receives specific overhead allocation, and the direct
 * total that is excluded from the overhead spread.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class OverheadIgnoredByAllocationsNonSpreadableResourceTypeDistributionStrategy : AllocationsNonSpreadableResourceTypeDistributionStrategyBase
    {
        public OverheadIgnoredByAllocationsNonSpreadableResourceTypeDistributionStrategy(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator) : base(spreadCalculatorProjectMessageCreator)
        {
        }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.Overhead.Pool;
        /// <summary>
        /// Because the two totals collections are combined, a type that has value in either one
        /// counts toward reallocation. Removal and addition still act on Overhead.Pool alone,
        /// through SpreadPool.
        /// </summary>
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust => p => ProjectSpreadResultExtensions.CombineResourceTypeTotalCollections(new[] { p.Overhead.Pool.ResourceTypeTotals, p.Overhead.SpecificAllocationPool.ResourceTypeTotals });
        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => p => p.Overhead;
        protected override Func<ISpreadPools, ISpreadPool> DirectTotalReceivingSpecificAllocation => p => p.DirectTotalReceivingSpecificOverheadAllocation;
        protected override Func<ISpreadPools, ISpreadPool> DirectTotalExcludedFromSpread => p => p.Direct.DirectTotalExcludedFromOverheadSpread;
    }
}
