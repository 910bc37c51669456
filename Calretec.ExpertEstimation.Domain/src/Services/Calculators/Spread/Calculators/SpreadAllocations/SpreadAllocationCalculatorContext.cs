/*
 * Holds the inputs that stay fixed while specific allocations are calculated for one run. These
 * are the pool that collects allocated totals, the ids of direct items in spread groups, the
 * hidden direct item ids and the predicate that decides whether a direct item receives the spread
 * pool. Values are stored as given, by reference.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations
{
    public class SpreadAllocationCalculatorContext : ISpreadAllocationCalculatorContext
    {
        public SpreadAllocationCalculatorContext(ISpecificAllocationsPool allocationsPool,
                                                 IEnumerable<Guid> directItemIdsInSpreadGroups,
                                                 IEnumerable<Guid> hiddenDirectItemIds,
                                                 Func<IDirectScheduleItemForSpreadCalculations, bool> receivesSpreadPool)
        {
            AllocationsPool = allocationsPool;
            DirectItemIdsInSpreadGroups = directItemIdsInSpreadGroups;
            HiddenDirectItemIds = hiddenDirectItemIds;
            ReceivesSpreadPool = receivesSpreadPool;
        }

        public ISpecificAllocationsPool AllocationsPool { get; }
        public IEnumerable<Guid> DirectItemIdsInSpreadGroups { get; }
        public IEnumerable<Guid> HiddenDirectItemIds { get; }
        /// <summary>
        /// Read by the item calculator when it checks each allocation target for validity.
        /// </summary>
        public Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesSpreadPool { get; }
    }
}
