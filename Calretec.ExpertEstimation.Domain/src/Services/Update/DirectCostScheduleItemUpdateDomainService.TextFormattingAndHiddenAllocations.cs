/*
 * Applies batches of edits to the items of a project's direct cost schedule: quantities pushed
 * from defines, with an optional prorata spread over the item's cost estimate; item text; hidden
 * items' allocations to direct items; formatting flags; hidden state; what an estimate represents;
 * and item weighting. Most methods load the schedule with GetForWrite under the shared UnitOfWork,
 * look up each request id in ItemsById and call a setter on the item. Results are reported through
 * DomainFacts.Raise, messages queued on the UnitOfWork, or a response's FailedUpdatedItems.
 * Depending on the method, an unknown id is skipped, recorded, ends the batch early or throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService
        : DomainServiceThatWritesAggregates,
            IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Requests whose id is not in the schedule are skipped silently. Every item that ends up
        /// with a new quantity is reported together in one bulk fact after the loop.
        /// </summary>
        public void UpdateQuantityFromDefines(Guid projectId, IEnumerable<UpdateQuantityRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsForUpdatingQuantities = new List<ICostScheduleItem>();

            // Becomes true once any prorata result reports ineligible estimate lines. It stays
            // true for the rest of the batch and is passed to the single bulk fact.
            var ineligibleCostEsimateLinesExist = false;

            // Cost estimates are fetched once, for every item in the schedule rather than only the
            // requested ones. The hash set collapses items that share an estimate into one id.
            var relevantCostEstimateIds = directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimates = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, relevantCostEstimateIds);

            foreach (var request in requests)
            {
                // Reset for each request. It holds IneligibleCostEstimateLinesExist from the
                // prorata result, not whether prorata ran, and is passed on to
                // SetQuantityFromCalculation.
                var prorataApplied = false;

                if (directCostSchedule.ItemsById.TryGetValue(request.Id, out var scheduleItem))
                {
                    if (request.ApplyProrata)
                    {
                        var costEstimate = costEstimates.GetValueOrDefault(scheduleItem.CostEstimateId);
                        // With no estimate to spread over, the whole request is dropped, including
                        // its quantity change.
                        if (costEstimate is null)
                        {
                            continue;
                        }

                        // Null values become zero here: PreviousValue null and NewValue 10 call
                        // Apply(0, 10, estimate).
                        var prorataResult = _prorataApplier.Apply(request.PreviousValue.GetValueOrDefault(), request.NewValue.GetValueOrDefault(), costEstimate);

                        // Raised whenever prorata was applied, whatever the result reports.
                        DomainFacts.Raise(new ShardChanged(costEstimate));

                        prorataApplied = prorataResult.IneligibleCostEstimateLinesExist;

                        if (prorataApplied)
                        {
                            ineligibleCostEsimateLinesExist = true;
                        }
                    }

                    // A ValidationException leaves the item out of the bulk list, and the loop
                    // moves on to the next request.
                    try
                    {
                        scheduleItem.SetQuantityFromCalculation(projectId, request.NewValue.GetValueOrDefault(), prorataApplied);
                        itemsForUpdatingQuantities.Add(scheduleItem);
                    }
                    catch (ValidationException) {}
                }
            }

            // Called once after the loop, even when no item was collected.
            RaiseBulkItemQuantityChangeFact(projectId, itemsForUpdatingQuantities, ineligibleCostEsimateLinesExist);
        }

        /// <summary>
        /// The returned response is always the freshly created one, so callers learn nothing about
        /// individual items from it.
        /// </summary>
        public ReplaceDirectCostTextResponse ReplaceText(RequestBase<ReplaceDirectCostScheduleTextRequest> req)
        {
            var projectId = req.CurrentContext.ProjectId;
            var response = new ReplaceDirectCostTextResponse();

            // Only schedule items named in the request are loaded. Ids with no matching item are
            // ignored.
            var items = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById.Values.Where(item => req.Request.Requests.Select(i => i.Id).Contains(item.Id)).ToArray();
            var itemRequestPairs = req.Request.Requests.ToDictionaryWithCapacity(k => k.Id);

            foreach (var i in items)
            {
                var request = itemRequestPairs[i.Id];
                // A null entry for an item leaves that item unchanged.
                if (request == null) continue;

                // Fields is a flag set, and only the flagged fields are written. For example,
                // ItemNumber | Unit changes the number and the unit but leaves the description as
                // it was.
                if (request.Fields.HasFlag(DirectCostScheduleItemFields.ItemNumber))
                {
                    i.SetItemNumber(projectId, request.ItemNumber);
                }

                if (request.Fields.HasFlag(DirectCostScheduleItemFields.Description))
                {
                    i.SetDescription(projectId, request.Description);
                }

                if (request.Fields.HasFlag(DirectCostScheduleItemFields.Unit))
                {
                    i.SetUnit(projectId, request.Unit);
                }
            }

            return response;
        }

        /// <summary>
        /// Points a hidden item at a direct item. An unknown hiddenItemId does nothing, and no
        /// message is queued.
        /// </summary>
        public void ReallocateDirectScheduleItem(Guid projectId, Guid hiddenItemId, Guid directId, decimal? percentageAllocated)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            if (directCostSchedule.ItemsById.TryGetValue(hiddenItemId, out var hiddenItem))
            {
                // For percentage weighting, the share for directId is stored and the total is
                // rebuilt from every allocation. Shares of 30 and 20 give a total of 50.
                if (hiddenItem.ItemWeighting == CostScheduleItemWeighting.EnteredPercentage)
                {
                    hiddenItem.SetDirectPercentageAllocated(projectId, directId, percentageAllocated, false);
                    hiddenItem.SetTotalPercentageAllocated(projectId, hiddenItem.DirectCostScheduleAllocations.Values.SumWithNullCheck());
                }
                else
                {
                    // Other weightings only mark the direct item as allocated, and
                    // percentageAllocated is not used.
                    hiddenItem.SetDirectAllocatedTo(projectId, directId, allocated: true);
                }

                // The message's flag is true when any item in the schedule, not only this one, has
                // a non-null, non-zero total percentage.
                UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, directCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));
            }
        }

        /// <summary>
        /// Drops the allocations that hidden items still hold on the removed direct items.
        /// </summary>
        public void RemoveHiddenAllocationsForDeletedScheduleItems(Guid projectId, IEnumerable<IDirectCostScheduleItem> removedItems)
        {
            // An empty input returns before the schedule is loaded.
            var deletedIds = removedItems.Select(i => i.Id).ToHashSet();
            if (deletedIds.Count == 0)
                return;

            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Selects the surviving items that still hold an allocation to at least one deleted
            // id. Deleted items themselves are skipped.
            var hiddenItems = directCostSchedule.ItemsById.Values
                .Where(i => !deletedIds.Contains(i.Id) && i.DirectCostScheduleAllocations.Keys.Any(deletedIds.Contains))
                .ToArray();
            if (hiddenItems.Length == 0)
                return;

            foreach (var hiddenItem in hiddenItems)
            {
                // The matching keys are copied first, so the loop does not read the live key
                // collection while allocations are being removed.
                foreach (var directId in hiddenItem.DirectCostScheduleAllocations.Keys.Where(deletedIds.Contains).ToArray())
                {
                    hiddenItem.RemoveDirectAllocatedTo(projectId, directId);
                }

                // As in ReallocateDirectScheduleItem, a percentage weighted item keeps its total
                // equal to the sum of the allocations that are left.
                if (hiddenItem.ItemWeighting == CostScheduleItemWeighting.EnteredPercentage)
                {
                    hiddenItem.SetTotalPercentageAllocated(projectId, hiddenItem.DirectCostScheduleAllocations.Values.SumWithNullCheck());
                }
            }

            // Queued only when at least one item had an allocation removed. The flag is computed
            // as in ReallocateDirectScheduleItem.
            UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, directCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));
        }

        /// <summary>
        /// Each known item gets its highlight set. Unknown ids are recorded as failures, and the
        /// remaining requests still run.
        /// </summary>
        public UpdateDirectCostScheduleItemHighlightResponse UpdateHighlight(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemHighlightRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemHighlightResponse();

            foreach (var item in requests)
            {
                if (directCostSchedule.ItemsById.TryGetValue(item.Id, out var directCostItem))
                {
                    directCostItem.SetHighlight(projectId, item.Highlight);
                }
                else
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Same pattern as UpdateHighlight, for the underline flag.
        /// </summary>
        public UpdateDirectCostScheduleItemUnderlineResponse UpdateUnderline(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemUnderlineRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemUnderlineResponse();

            foreach (var item in requests)
            {
                if (directCostSchedule.ItemsById.TryGetValue(item.Id, out var directCostItem))
                {
                    directCostItem.SetUnderline(projectId, item.Underline);
                }
                else
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Same pattern as UpdateHighlight, for the italics flag.
        /// </summary>
        public UpdateDirectCostScheduleItemItalicsResponse UpdateItalics(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemItalicsRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemItalicsResponse();

            foreach (var item in requests)
            {
                if (directCostSchedule.ItemsById.TryGetValue(item.Id, out var directCostItem))
                {
                    directCostItem.SetItalics(projectId, item.Italics);
                }
                else
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Same pattern as UpdateHighlight, for the bold flag.
        /// </summary>
        public UpdateDirectCostScheduleItemBoldResponse UpdateBold(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemBoldRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemBoldResponse();

            foreach (var item in requests)
            {
                if (directCostSchedule.ItemsById.TryGetValue(item.Id, out var directCostItem))
                {
                    directCostItem.SetBold(projectId, item.Bold);
                }
                else
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Same pattern as UpdateHighlight, for the flag that puts a page break before the item.
        /// </summary>
        public UpdateDirectCostScheduleItemPageBreaksResponse UpdatePageBreaks(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemPageBreakRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemPageBreaksResponse();

            foreach (var req in requests)
            {
                if (directCostSchedule.ItemsById.TryGetValue(req.Id, out var directCostItem))
                {
                    directCostItem.SetHasPrecedingPageBreak(projectId, req.HasPreceedingPageBreak);
                }
                else
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Unlike the formatting methods, an unknown id ends the whole batch. A failed validation
        /// is recorded and the batch continues.
        /// </summary>
        public UpdateDirectCostScheduleItemIsHiddenResponse UpdateIsHidden(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemIsHiddenRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemIsHiddenResponse();

            foreach (var req in requests)
            {
                if (!directCostSchedule.ItemsById.TryGetValue(req.Id, out var directCostItem))
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Item doesn't exist" });

                    // Requests before this one stay applied, and the ones after it are not
                    // processed.
                    return response;
                }

                try
                {
                    // Validation runs before the setter, so a rejected change throws before
                    // SetIsHidden is called.
                    ValidateUpdatingIsHidden(directCostItem, req.IsHidden);
                    directCostItem.SetIsHidden(projectId, req.IsHidden);
                }
                catch (ValidationException exc)
                {
                    // The queued message carries the item's current ExcludedFromProject value for
                    // its id, alongside the failure entry.
                    response.FailedUpdatedItems.Add(directCostItem.Id, new[] { exc.Message });
                    UnitOfWork.QueueMessage(new DirectCostScheduleItemIsHiddensChangedMessage(projectId, clientId)
                    {
                        IsHiddenByItemId = new()
                        {
                            { directCostItem.Id, directCostItem.ExcludedFromProject }
                        }
                    });
                }
            }

            return response;
        }

        /// <summary>
        /// Reads both aggregates with GetForRead, and all changes go through the cost estimate
        /// update service. Any missing item or estimate throws, and requests handled before it are
        /// not undone here.
        /// </summary>
        public UpdateDirectCostScheduleItemRepresentsResponse UpdateRepresents(Guid projectId, int clientId, IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var directCostEstimateAggregate = _costEstimateAggregateRepository.GetForRead(projectId);

            var response = new UpdateDirectCostScheduleItemRepresentsResponse();

            foreach (var request in requests.ToList())
            {
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var directCostItem))
                {
                    throw new InvalidOperationException($"Schedule item {request.Id} doesn't exist.");
                }

                if (!directCostEstimateAggregate.ItemsById.TryGetValue(directCostItem.CostEstimateId, out var directCostEstimate))
                {
                    throw new InvalidOperationException($"Cost estimate for schedule item {request.Id} not found.");
                }

                // A request that matches the current value is a no-op and raises no facts.
                if (directCostEstimate.EstimateRepresents != request.EstimateRepresents)
                {
                    // The schedule item's current quantity is passed, so the estimate's quantities
                    // are adjusted against it.
                    var updatedCostEstimate = _costEstimatesUpdateDomainService.SetEstimateRepresentsAndAdjustQuantities(projectId, directCostEstimate.Id, request.EstimateRepresents, directCostItem.Quantity);

                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateReset(projectId, directCostItem));

                    // The value returned by IsEligibleForProrataChange is passed to the fact
                    // unchanged.
                    var ineligibleForProrata = CostEstimateValidator.IsEligibleForProrataChange(updatedCostEstimate, directCostItem.Quantity);

                    DomainFacts.Raise(new DirectCostScheduleItemIsEligibleForProrataChanged(projectId, directCostItem.Id, ineligibleForProrata));
                }
            }

            // No failures are ever added, so the response is always empty.
            return response;
        }

        /// <summary>
        /// Follows UpdateIsHidden: an unknown id ends the batch, and a rejected weighting is
        /// recorded while the remaining requests still run.
        /// </summary>
        public UpdateDirectCostScheduleItemWeightingsResponse UpdateItemWeightings(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemWeightingsResponse();

            foreach (var req in requests)
            {
                if (!directCostSchedule.ItemsById.TryGetValue(req.Id, out var directCostItem))
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Item doesn't exist" });

                    return response;
                }

                try
                {
                    directCostItem.SetItemWeighting(projectId, req.ItemWeighting);
                }
                catch (ValidationException exc)
                {
                    response.FailedUpdatedItems.Add(directCostItem.Id, new[] { exc.Message });
                    // The message carries the item's current weighting for its id.
                    UnitOfWork.QueueMessage(new DirectCostScheduleItemItemWeightingsChangedMessage(projectId, clientId)
                    {
                        ItemWeightingsByItemId = new()
                        {
                            { directCostItem.Id, directCostItem.ItemWeighting }
                        }
                    });
                }
            }

            return response;
        }
    }
}
