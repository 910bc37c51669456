/*
 * Applies the shared reallocation to the overhead pool. It reads only that pool's own resource
 * type totals. The overhead object's unit and carbon factor lookups are redistributed along with
 * the value.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public class OverheadNonSpreadableResourceTypeDistributionStrategy : NonSpreadableResourceTypeDistributionStrategyBase
    {
        public OverheadNonSpreadableResourceTypeDistributionStrategy(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator) : base(spreadCalculatorProjectMessageCreator)
        {
        }

        protected override Func<ISpreadPools, ISpreadPool> SpreadPool => p => p.Overhead.Pool;
        /// <summary>
        /// Totals from the specific allocation pool are not included here, unlike in the
        /// allocation-aware overhead strategy.
        /// </summary>
        protected override Func<ISpreadPools, IReadOnlyDictionary<ResourceType, decimal>> ResourceTypeTotalsToAdjust => p => p.Overhead.Pool.ResourceTypeTotals;
        protected override Func<ISpreadPools, ISpreadPoolWithSpecificAllocations> SpreadPoolWithUnits => p => p.Overhead;
    }
}
