/*
 * Compares each item's current percentage with its saved value and turns every difference into
 * server requests. Each changed item is paired with every hidden direct item and every overhead
 * item it is allocated against, so the requests go out as two batches to two command services. The
 * result is true when nothing differs or when every batch that was sent succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;


namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.SaveStrategies;

public class SaveEnteredPercentagesStrategy : ISaveStrategy
{
    private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
    private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;

    public SaveEnteredPercentagesStrategy(IDirectCostScheduleCommandService directCostScheduleCommandService, IOverheadCostScheduleCommandService overheadCostScheduleCommandService)
    {
        _directCostScheduleCommandService = directCostScheduleCommandService;
        _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
    }

    /// <summary>
    /// initialItemStates maps item id to the percentage at load time. itemsAllocatedAgainst must
    /// hold both the HiddenDirect and Overhead keys, since the indexer throws on a missing key.
    /// </summary>
    public bool Execute(IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> items, IDictionary<Guid, decimal?> initialItemStates, Dictionary<ItemAllocationType, List<ICostScheduleItemDataModel>> itemsAllocatedAgainst)
    {
        // Items with no percentage are left out, so their lookup below yields null. Duplicate
        // model ids make ToDictionary throw.
        var currentItemAllocations = items.Where(i => i.PercentageAllocated.HasValue)
            .ToDictionary(i => i.Model.Id, i => i.PercentageAllocated);

        // Candidates only: ids present now or at load time, because an item whose value was
        // cleared appears only in initialItemStates.
        var changedItemIds = currentItemAllocations.Keys.Union(initialItemStates.Keys).ToHashSet();

        var hiddenItemRequest = new List<UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto>();
        var overheadItemRequest = new List<UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto>();
        changedItemIds.ForEach(id =>
        {
            currentItemAllocations.TryGetValue(id, out var currentValue);
            initialItemStates.TryGetValue(id, out var originalValue);

            // Lifted decimal? comparison: null equals null. Example: saved 10 and now 10 is
            // skipped; saved 20 and now cleared sends null; unsaved and now 30 sends 30.
            if (currentValue != originalValue)
            {
                // One request per target, so 2 changed items against 3 hidden targets gives 6
                // entries.
                itemsAllocatedAgainst[ItemAllocationType.HiddenDirect].ForEach(itemAllocateAgainst =>
                {
                    hiddenItemRequest.Add(new UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto
                    {
                        Id = itemAllocateAgainst.Id,
                        DirectId = id,
                        PercentageAllocated = currentValue
                    });
                });
                itemsAllocatedAgainst[ItemAllocationType.Overhead].ForEach(itemAllocateAgainst =>
                {
                    overheadItemRequest.Add(new UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto
                    {
                        Id = itemAllocateAgainst.Id,
                        DirectId = id,
                        PercentageAllocated = currentValue
                    });
                });
            }
        });

        if (hiddenItemRequest.None() && overheadItemRequest.None())
        {
            // Nothing changed, do not save
            return true;
        }

        var hiddenSuccess = true;
        // The overhead batch is still sent if this call fails, so a partial save is possible.
        if (hiddenItemRequest.Any())
        {
            hiddenSuccess = _directCostScheduleCommandService.UpdateDirectPercentageAllocated(new UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequest
            {
                DirectPercentageAllocatedRequests = hiddenItemRequest.ToList()
            }).Success;
        }
        var overheadSuccess = true;
        if (overheadItemRequest.Any())
        {
            overheadSuccess = _overheadCostScheduleCommandService.UpdateDirectPercentageAllocated(new UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequest
            {
                DirectPercentageAllocatedRequests = overheadItemRequest.ToList()
            }).Success;
        }

        // True when every batch that was sent reports success. A batch that was not sent
        // counts as true.
        return hiddenSuccess && overheadSuccess;
    }
}
