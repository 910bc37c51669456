/*
 * Points the shared non-spreadable resource-type distribution at the risk-and-opportunity pool by
 * supplying selector functions over the spread pools to the base strategy.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class RiskAndOpportunityNonSpreadableResourceTypeDistributionStrategy : NonSpreadableResourceTypeDistributionStrategyBase
    {
        public RiskAndOpportunityNonSpreadableResourceTypeDistributionStrategy(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator) : base(spreadCalculatorProjectMessageCreator)
        {
        }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.RiskAndOpportunity;

        /// <summary>
        /// Reads the per-resource-type totals from the same RiskAndOpportunity pool that the
        /// SpreadPool selector returns, so both selectors refer to one pool.
        /// </summary>
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust =>
            p => p.RiskAndOpportunity.ResourceTypeTotals;

        /// <summary>
        /// Returns a null delegate rather than a selector that yields null, so there is no function
        /// to call for a pool with specific allocations.
        /// </summary>
        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => null;
    }
}
