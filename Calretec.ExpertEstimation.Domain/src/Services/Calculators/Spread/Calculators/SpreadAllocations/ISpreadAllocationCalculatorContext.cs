/*
 * Bundles the allocations pool, the spread-group and hidden direct item ids and the receiving
 * predicate as read-only properties. These match CalculateSpecificAllocations' later parameters,
 * minus its general and direct-total pools.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations
{
    public interface ISpreadAllocationCalculatorContext
    {
        ISpecificAllocationsPool AllocationsPool { get; }
        IEnumerable<Guid> DirectItemIdsInSpreadGroups { get; }
        IEnumerable<Guid> HiddenDirectItemIds { get; }
        Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesSpreadPool { get; }
    }
}
