using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;

public class SpreadAllocationHelpers : ISpreadAllocationHelpers
{
    /// <summary>
    /// Only included contributing lines with a nonzero allocated percentage can have allocations
    /// configured.
    /// </summary>
    public bool ItemCanHaveAllocationsConfigured(IScheduleItemForSpreadCalculations item)
        => item.TotalPercentageAllocated.IsNotNullOrZero() && item.IsIncluded && item.ItemType == CostScheduleItemType.Contributing;

    /// <summary>
    /// Valid when there is at least one allocation, every target exists among the direct items, and
    /// at least one target is eligible. Checking existence first keeps the indexer from throwing.
    /// </summary>
    public bool ItemHasValidAllocations(IScheduleItemForSpreadCalculations item, IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> directCostItems, IEnumerable<Guid> directItemIdsInSpreadGroups, Func<IDirectScheduleItemForSpreadCalculations, bool> receivedSpreadPool)
        => item.DirectCostScheduleAllocations.Any() &&
           item.DirectCostScheduleAllocations.All(i => directCostItems.ContainsKey(i.Key)) &&
           item.DirectCostScheduleAllocations.Any(i => IsValidToBeAllocatedTo(directCostItems[i.Key], directItemIdsInSpreadGroups, receivedSpreadPool));

    /// <summary>
    /// An eligible target received the pool, is outside spread groups, is not excluded, is a root,
    /// is not hidden, is normal or a contributing formula, is a contributing line, is not nominated and has
    /// no locked sell rate.
    /// </summary>
    public bool IsValidToBeAllocatedTo(IDirectScheduleItemForSpreadCalculations item, IEnumerable<Guid> directItemIdsInSpreadGroups, Func<IDirectScheduleItemForSpreadCalculations, bool> receivedSpreadPool)
        => receivedSpreadPool(item) &&
           !directItemIdsInSpreadGroups.Contains(item.Id) &&
           !item.ExcludedFromProject &&
           item.IsRoot &&
           !item.IsHidden &&
           (item.Mode == CostScheduleItemMode.Standard || item.IsContributingFormula) &&
           item.ItemType == CostScheduleItemType.Contributing && item.NominationType == NominationType.None && !item.LockedSellRate.HasValue;

    /// <summary>
    /// Beyond being configurable, the item must also be a root to have allocations actually
    /// applied.
    /// </summary>
    public bool ItemCanBeAllocated(IScheduleItemForSpreadCalculations item)
        => ItemCanHaveAllocationsConfigured(item) && item.IsRoot;
}
