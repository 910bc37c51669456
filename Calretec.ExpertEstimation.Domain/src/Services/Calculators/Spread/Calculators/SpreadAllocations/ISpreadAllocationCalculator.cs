/*
 * Defines one void operation over a set of allocation items. It works against a specific
 * allocations pool, a general pool and a pool of direct totals receiving specific allocations. It
 * also takes the ids of spread-group and hidden direct items and a predicate that selects which
 * direct items receive the spread pool.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations
{
    public interface ISpreadAllocationCalculator
    {
        void CalculateSpecificAllocations(
            ISpreadCalculatorContext context,
            IEnumerable<IScheduleItemForSpreadCalculations> allocationItems,
            ISpecificAllocationsPool allocationsPool,
            ISpreadPool generalPool,
            ISpreadPool directTotalReceivingSpecificAllocationsPool,
            IEnumerable<Guid> directItemIdsInSpreadGroups,
            IEnumerable<Guid> hiddenDirectItemIds,
            Func<IDirectScheduleItemForSpreadCalculations, bool> receivesSpreadPoolPredicate);
    }
}
