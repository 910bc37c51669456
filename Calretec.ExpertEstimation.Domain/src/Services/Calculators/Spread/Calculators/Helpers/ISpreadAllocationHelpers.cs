/*
 * Declares checks on three things: whether a schedule item may have allocations configured,
 * whether its allocations are valid, and whether a direct item can be allocated to. The validity
 * checks take the direct items by Guid, the Guids of items in spread groups, and a predicate the
 * caller supplies about received spread pools.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers
{
    public interface ISpreadAllocationHelpers
    {
        bool ItemCanHaveAllocationsConfigured(IScheduleItemForSpreadCalculations item);
        bool ItemHasValidAllocations(
            IScheduleItemForSpreadCalculations item,
            IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> directCostItems,
            IEnumerable<Guid> directItemIdsInSpreadGroups,
            Func<IDirectScheduleItemForSpreadCalculations, bool> receivedSpreadPool);
        bool IsValidToBeAllocatedTo(
            IDirectScheduleItemForSpreadCalculations item,
            IEnumerable<Guid> directItemIdsInSpreadGroups,
            Func<IDirectScheduleItemForSpreadCalculations, bool> receivedSpreadPool);
        bool ItemCanBeAllocated(IScheduleItemForSpreadCalculations item);
    }
}
