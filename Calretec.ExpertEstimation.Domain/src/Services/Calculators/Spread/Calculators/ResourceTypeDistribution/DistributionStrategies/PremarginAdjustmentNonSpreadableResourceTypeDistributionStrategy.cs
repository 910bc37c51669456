/*
 * Applies the shared reallocation to the pre-margin adjustment pool, reading its totals and moving
 * value within that same pool. No unit pool is supplied, so only resource type values are moved.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class PremarginAdjustmentNonSpreadableResourceTypeDistributionStrategy : NonSpreadableResourceTypeDistributionStrategyBase
    {
        public PremarginAdjustmentNonSpreadableResourceTypeDistributionStrategy(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator) : base(spreadCalculatorProjectMessageCreator)
        {
        }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.PremarginAdjustment;
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust => p => p.PremarginAdjustment.ResourceTypeTotals;
        /// <summary>
        /// A null selector makes the base skip the step that shares out and clears the unit and
        /// carbon factor lookups.
        /// </summary>
        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => null;
    }
}
