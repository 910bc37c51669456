/*
 * Saves which items are ticked as allocated-to by comparing their current state with the state
 * recorded at load time. Ticked items are encoded as zero and unticked ones as absent, the
 * differences become requests, and each changed item is paired with every hidden direct and
 * overhead item it is allocated against. Two batches then go to the direct and overhead command
 * services, and the result is true if nothing differed or every sent batch succeeded.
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

public class SaveItemValuesStragtegy : ISaveStrategy
{
    private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
    private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;

    public SaveItemValuesStragtegy(IDirectCostScheduleCommandService directCostScheduleCommandService, IOverheadCostScheduleCommandService overheadCostScheduleCommandService)
    {
        _directCostScheduleCommandService = directCostScheduleCommandService;
        _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
    }

    /// <summary>
    /// initialItemStates is compared by value, so it must use the same encoding: zero for ticked,
    /// null or absent for unticked. itemsAllocatedAgainst needs both the HiddenDirect and Overhead
    /// keys, or the indexer throws.
    /// </summary>
    public bool Execute(IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> items, IDictionary<Guid, decimal?> initialItemStates, Dictionary<ItemAllocationType, List<ICostScheduleItemDataModel>> itemsAllocatedAgainst)
    {
        // The filter keeps only ticked items, so the conditional always yields zero here; unticked
        // items are absent and read as null below.
        var currentItemAllocations = items.Where(i => i.AllocatedTo)
            .ToDictionary(i => i.Model.Id, i => i.AllocatedTo ? decimal.Zero : (decimal?)null);

        // Union covers items unticked since loading, which appear only in initialItemStates.
        var changedItemIds = currentItemAllocations.Keys.Union(initialItemStates.Keys).ToHashSet();

        var hiddenItemRequest = new List<UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto>();
        var overheadItemRequest = new List<UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto>();
        changedItemIds.ForEach(id =>
        {
            currentItemAllocations.TryGetValue(id, out var currentValue);
            initialItemStates.TryGetValue(id, out var originalValue);

            // Example: stored 0 and still ticked sends nothing; stored 0 and now unticked sends
            // Allocated false; absent and now ticked sends true. A stored non-zero value for a
            // ticked item would also count as changed.
            if (currentValue != originalValue)
            {
                itemsAllocatedAgainst[ItemAllocationType.HiddenDirect].ForEach(itemAllocateAgainst =>
                {
                    // The flag sent is derived from the encoding: any value means ticked.
                    hiddenItemRequest.Add(new UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto
                    {
                        SpecificCostScheduleItemId = itemAllocateAgainst.Id,
                        DirectCostScheduleItemId = id,
                        Allocated = currentValue.HasValue
                    });
                });
                itemsAllocatedAgainst[ItemAllocationType.Overhead].ForEach(itemAllocateAgainst =>
                {
                    overheadItemRequest.Add(new UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto
                    {
                        SpecificCostScheduleItemId = itemAllocateAgainst.Id,
                        DirectCostScheduleItemId = id,
                        Allocated = currentValue.HasValue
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
        // A failure here does not stop the overhead batch, so the two services can end up out of
        // step.
        if (hiddenItemRequest.Any())
        {
            hiddenSuccess = _directCostScheduleCommandService.UpdateDirectAllocatedTo(new UpdateSpecificDirectCostScheduleItemAllocatedToRequest
            {
                DirectAllocatedToRequests = hiddenItemRequest.ToList()
            }).Success;
        }
        var overheadSuccess = true;
        if (overheadItemRequest.Any())
        {
            overheadSuccess = _overheadCostScheduleCommandService.UpdateDirectAllocatedTo(new UpdateSpecificOverheadCostScheduleItemAllocatedToRequest
            {
                DirectAllocatedToRequests = overheadItemRequest.ToList()
            }).Success;
        }

        // True when every batch that was sent reports success. A batch that was not sent
        // counts as true.
        return hiddenSuccess && overheadSuccess;
    }
}
