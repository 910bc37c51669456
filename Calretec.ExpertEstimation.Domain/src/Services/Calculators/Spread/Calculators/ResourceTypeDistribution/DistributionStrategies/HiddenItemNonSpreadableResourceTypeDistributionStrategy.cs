/*
 * Configures the shared non-spreadable distribution for the hidden item pool with no allocation
 * adjustment, so it works on the resource types the distributer found with a zero direct total.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class HiddenItemNonSpreadableResourceTypeDistributionStrategy : NonSpreadableResourceTypeDistributionStrategyBase
    {
        public HiddenItemNonSpreadableResourceTypeDistributionStrategy(
            ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
            : base(spreadCalculatorProjectMessageCreator)
        { }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.HiddenItem.Pool;
        /// <summary>
        /// Only the hidden pool's own totals are adjusted; unlike the allocation-aware hidden
        /// strategy, the specific allocation pool totals are not merged in.
        /// </summary>
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust => p => p.HiddenItem.Pool.ResourceTypeTotals;
        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => p => p.HiddenItem;
    }
}
