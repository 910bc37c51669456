/*
 * Runs the specific-allocation stage of a spread calculation. One allocation context is built for
 * the run. Each allocation item that can be allocated and has valid allocations is then passed to
 * the item calculator, which records per-receiver totals in the specific allocations pool.
 * Afterwards the combined allocated totals are taken out of the general pool. The resource type
 * totals of each allocation key that is itself a direct cost schedule item are added to the pool
 * of direct totals receiving specific allocations. Both pool updates read what the item loop
 * wrote, so they must follow it.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations
{
    public class SpreadAllocationCalculator : ISpreadAllocationCalculator
    {
        private readonly ISpreadAllocationHelpers _spreadAllocationHelpers;
        private readonly ISpreadItemAllocationCalculator _spreadItemAllocationCalculator;
        public SpreadAllocationCalculator(ISpreadItemAllocationCalculator spreadItemAllocationCalculator,
                                          ISpreadAllocationHelpers spreadAllocationHelpers)
        {
            _spreadItemAllocationCalculator = spreadItemAllocationCalculator;
            _spreadAllocationHelpers = spreadAllocationHelpers;
        }

        /// <summary>
        /// Changes three pools passed in: allocationsPool is filled by the item calculations,
        /// generalPool is reduced, and directTotalReceivingSpecificAllocationsPool is increased.
        /// receivesSpreadPoolPredicate is used both to filter items here and, through the context,
        /// to validate targets per item.
        /// </summary>
        public void CalculateSpecificAllocations(ISpreadCalculatorContext context,
                                                 IEnumerable<IScheduleItemForSpreadCalculations> allocationItems,
                                                 ISpecificAllocationsPool allocationsPool,
                                                 ISpreadPool generalPool,
                                                 ISpreadPool directTotalReceivingSpecificAllocationsPool,
                                                 IEnumerable<Guid> directItemIdsInSpreadGroups,
                                                 IEnumerable<Guid> hiddenDirectItemIds,
                                                 Func<IDirectScheduleItemForSpreadCalculations, bool> receivesSpreadPoolPredicate)
        {
            // One context serves every item, so all items write into the same allocations pool and
            // share the same spread-group ids, hidden ids and predicate.
            var spreadAllocationCalculatorContext = new SpreadAllocationCalculatorContext(allocationsPool,
                                                                                          directItemIdsInSpreadGroups,
                                                                                          hiddenDirectItemIds,
                                                                                          receivesSpreadPoolPredicate);
            // ToArray runs both filters over every item before any item is calculated, so pool
            // writes made by the calculations cannot change which items were selected.
            foreach (var item in allocationItems.Where(i => _spreadAllocationHelpers.ItemCanBeAllocated(i))
                                                .Where(i => _spreadAllocationHelpers.ItemHasValidAllocations(i,
                                                                                                             context.DirectCostScheduleItemsById,
                                                                                                             directItemIdsInSpreadGroups,
                                                                                                             receivesSpreadPoolPredicate))
                                                .ToArray())
            {

                _spreadItemAllocationCalculator.CalculateItem(context, spreadAllocationCalculatorContext, item);
            }

            // Combines the per-allocation resource type totals into one set, so the general pool
            // is reduced once by everything allocated specifically and those amounts are no longer
            // left in it.
            var totalAllocations = allocationsPool.AllocatedResourceTypeTotalsByAllocationId.Values.CombineResourceTypeTotalCollections();
            generalPool.RemoveResourceTypeValueFromPool(totalAllocations);

            // Keeps only allocation keys that are also direct cost schedule items; ToArray takes
            // the list before the loop adds to the other pool.
            var totalsAsValue = allocationsPool.AllocatedResourceTypeTotalsByAllocationId
                                               .Where(allocation => context.DirectCostScheduleItemsById.ContainsKey(allocation.Key))
                                               .ToArray();

            foreach (var resultAsValue in totalsAsValue)
            {
                // Adds the direct item's own ResourceTypeTotals, not the allocated amount held
                // under that key in the allocations pool.
                var asValueItem = context.DirectCostScheduleItemsById[resultAsValue.Key];
                directTotalReceivingSpecificAllocationsPool.AddResourceTypeValueToPool(asValueItem.ResourceTypeTotals);
            }
        }
    }
}
