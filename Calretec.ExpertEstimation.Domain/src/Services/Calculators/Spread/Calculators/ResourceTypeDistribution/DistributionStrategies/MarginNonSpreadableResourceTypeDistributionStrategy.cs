/*
 * Configures the shared non-spreadable distribution for the margin pool, working on the
 * zero-direct-total resource types the distributer passes in unchanged.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class MarginNonSpreadableResourceTypeDistributionStrategy : NonSpreadableResourceTypeDistributionStrategyBase
    {
        public MarginNonSpreadableResourceTypeDistributionStrategy(
            ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
            : base(spreadCalculatorProjectMessageCreator)
        { }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.Margin;
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust => p => p.Margin.ResourceTypeTotals;
        /// <summary>
        /// Returns null instead of a selector, so unlike the hidden item strategies no pool with
        /// specific allocations is given to the base class for margin.
        /// </summary>
        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => null;
    }
}
