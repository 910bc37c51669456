/*
 * Applies batched edits to the items of a project's direct cost schedule: total and per-target
 * percentage allocations, allocated-to flags, and quantities with an optional pro-rata over the
 * linked cost estimate. Each public method loads the schedule for writing through the unit of
 * work, finds each request's item by id, and records validation failures per item in the response
 * rather than stopping the batch. The quantity path also snapshots items for re-insertion and
 * collects the touched visible items and their descendants. After the loop it recomputes their
 * effective parent ids and raises a single bulk quantity fact.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Shared;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Sets each requested item's total percentage allocated and, when done, queues one message
        /// saying whether any item in the whole schedule still carries a non-zero total.
        /// </summary>
        public UpdateDirectCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemTotalPercentageAllocatedResponse();
            foreach (var request in requests)
            {
                // An unknown id ends the method at once with only that failure added, so later
                // requests are not applied and the overhead message at the end is not queued.
                if(!directCostSchedule.ItemsById.TryGetValue(request.Id, out IDirectCostScheduleItem item))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    item.SetTotalPercentageAllocated(projectId, request.TotalPercentageAllocated);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException validationException)
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { validationException.Message });

                    // On a rejected value, the message carries the total the item still holds
                    // after the failed set, so receivers get the stored figure rather than the
                    // requested one.
                    UnitOfWork.QueueMessage(new DirectCostScheduleItemTotalPercentageAllocationsChangedMessage(projectId, clientId)
                    {
                        TotalAllocationsByItemId = new Dictionary<System.Guid, decimal?> { { item.Id, item.TotalPercentageAllocated } }
                    });
                }
            }

            // The flag covers every item in the schedule, not only the requested ones; totals of
            // null, 0 and 25 give true, while null and 0 alone give false.
            UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, directCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));

            return response;
        }

        /// <summary>
        /// Sets one item's allocation percentage toward a given direct target for each request,
        /// then queues the same schedule-wide overhead message as the total-allocation method.
        /// </summary>
        public UpdateDirectCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemDirectPercentageAllocatedResponse();
            foreach (var request in requests)
            {

                // As in the other allocation methods, a missing item returns the response early
                // and skips the closing message.
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out IDirectCostScheduleItem item))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    item.SetDirectPercentageAllocated(projectId, request.DirectId, request.PercentageAllocated, true);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException validationException)
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { validationException.Message });
                }
            }

            UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, directCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));

            return response;
        }

        /// <summary>
        /// Toggles whether an item is allocated to a given direct item; unlike the two percentage
        /// methods, no message is queued at the end.
        /// </summary>
        public UpdateDirectCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto> requests)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemDirectAllocatedToResponse();
            foreach (var request in requests)
            {
                if(!directCostSchedule.ItemsById.TryGetValue(request.SpecificCostScheduleItemId, out IDirectCostScheduleItem item))
                {
                    response.FailedUpdatedItems.Add(request.SpecificCostScheduleItemId, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    item.SetDirectAllocatedTo(projectId, request.DirectCostScheduleItemId, request.Allocated);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException validationException)
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { validationException.Message });
                }
            }

            return response;
        }

        /// <summary>
        /// Updates quantities in request order and returns, for each processed item, a re-insert
        /// snapshot plus its previous quantity state, tagged with the current undoable operation
        /// id.
        /// </summary>
        public UpdateDirectCostScheduleItemQuantityProrataResponse UpdateQuantity(Guid projectId, List<UpdateQuantityRequestDto> requests)
        {
            Log.Verbose("Quantity update to be performed on {itemCount} items.", requests.Count());
            Log.Verbose("Pro-rata has been requested for {itemCount} items.", requests.Count(r => r.ApplyProrata));
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var originalCostScheduleItems = new List<DirectCostScheduleItemPreviousStateForQuantityProrataDto>();
            var itemsUpdatedSuccessfully = new List<ICostScheduleItem>();
            var hasEffectedEligibleCostEstimate = false;
            var response = new UpdateDirectCostScheduleItemQuantityProrataResponse(originalCostScheduleItems, UnitOfWork.UndoableOperation.Id);
            var updatedItemsWithWarnings = new Dictionary<Guid, string[]>();
            var itemsIdsToBeUpdated = new List<IDirectCostScheduleItem>();
            // Estimates are fetched once for every estimate referenced anywhere in the schedule,
            // so the per-request lookup below needs no further loading.
            var costEstimateIds = directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            var costEstimates = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

            foreach (var request in requests)
            {
                var ineligibleCostEstimateLinesExist = false;
                // Unlike the allocation methods, an unknown id throws and aborts the whole batch
                // instead of being reported per item.
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var item))
                {
                    throw new ExpertEstimationException($"Could not locate Direct Cost Schedule Item with ID {request.Id}");
                }

                // The snapshot is taken before any pro-rata, visibility or quantity change so it
                // reflects the item as it was.
                var originalCostScheduleItem = _costScheduleItemReInsertDomainService.ToReInsertModel(projectId, item);

                if (request.ApplyProrata)
                {
                    var costEstimateAssociatedWithItem = costEstimates.GetValueOrDefault(item.CostEstimateId);
                    // With no estimate found, the request is skipped entirely: no quantity change,
                    // no snapshot entry and no failure record.
                    if (costEstimateAssociatedWithItem == null)
                        continue;

                    // Null previous or new values are passed as 0 to the pro-rata applier.
                    var prorataApplyResult = _prorataApplier.Apply(request.PreviousValue.GetValueOrDefault(), request.NewValue.GetValueOrDefault(), costEstimateAssociatedWithItem);
                    DomainFacts.Raise(new ShardChanged(costEstimateAssociatedWithItem));

                    ineligibleCostEstimateLinesExist = prorataApplyResult.IneligibleCostEstimateLinesExist;
                    // Once any request reports ineligible estimate lines, the flag stays true for
                    // the rest of the batch and is passed to the bulk quantity fact.
                    if (ineligibleCostEstimateLinesExist)
                    {
                        hasEffectedEligibleCostEstimate = true;
                    }
                }

                CostScheduleItemQuantityChangingPreviousStateDto previousQuantityState = null;
                try
                {
                    // A hidden item whose new quantity is null or 0 is made visible first, with a
                    // warning; for example a hidden item set to 0 becomes visible and is then
                    // picked up for the effective parent update below.
                    if (item.IsHidden &&
                        request.NewValue.IsNullOrZero())
                    {
                        item.SetIsHidden(projectId, false);
                        updatedItemsWithWarnings.Add(item.Id, new[] { "Selected items are no longer hidden. An item with zero quantity cannot be a hidden item." });

                    }

                    Log.Verbose("Setting Quantity for line {directCostScheduleLineNumber}", item.LineNumber);
                    // The previous quantity state comes back through the out parameter and stays
                    // null if this call throws.
                    item.SetQuantity(projectId, request.NewValue.GetValueOrDefault(), ineligibleCostEstimateLinesExist, out previousQuantityState);

                    if (request.NewValue.IsNullOrZero())
                    {
                        Log.Verbose("Quantity is null or zero. Removing Matrix Identifier.");
                        // A null or zero quantity also clears the item's matrix identifier.
                        item.SetMatrixItemIdentifier(projectId, null);
                    }

                    // Only visible items, including ones just unhidden, are queued with their
                    // descendants for the effective parent recomputation.
                    if (!item.IsHidden)
                    {
                        GetEffectiveParentIds(item, directCostSchedule.ItemsById.Values, itemsIdsToBeUpdated);
                    }

                    itemsUpdatedSuccessfully.Add(item);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException validationException)
                {
                    Log.Error(validationException, "Quantity update failed.");
                    response.FailedUpdatedItems.Add(item.Id, new[] { validationException.Message });
                    // The failure message reports the quantity the item keeps after the rejected
                    // set, together with the ineligible-lines result for this request.
                    UnitOfWork.QueueMessage(new DirectCostScheduleItemQuantitiesChangedMessage(projectId)
                    {
                        QuantitiesByItemId = new Dictionary<Guid, decimal?>() { { item.Id, item.Quantity } },
                        IneligibleCostEstimateLinesExistByItemId = new Dictionary<Guid, bool>() { { item.Id, ineligibleCostEstimateLinesExist } }
                    });
                }
                // A snapshot is recorded for failed updates too, with a null previous quantity
                // state when the set did not complete.
                originalCostScheduleItems.Add(new DirectCostScheduleItemPreviousStateForQuantityProrataDto
                {
                    OriginalCostScheduleItem = originalCostScheduleItem,
                    PreviousQuantityState = previousQuantityState,
                });
            }

            // Effective parents are recomputed once for all collected items, after every quantity
            // has been set, so each lookup sees the final state of the batch.
            UpdateEffectiveParentIds(projectId, directCostSchedule.ItemsById.Values, itemsIdsToBeUpdated);

            RaiseBulkItemQuantityChangeFact(projectId, itemsUpdatedSuccessfully, hasEffectedEligibleCostEstimate);

            response.OriginalCostScheduleItems = originalCostScheduleItems;
            response.UpdatedItemsWithWarnings = updatedItemsWithWarnings;

            Log.Verbose($"Quantity update completed..");

            return response;
        }

        /// <summary>
        /// Adds the item to the shared list and, only if it was not already present, appends all of
        /// its descendants found by the child finder; an item already added by an earlier request
        /// is not searched again.
        /// </summary>
        internal protected void GetEffectiveParentIds(IDirectCostScheduleItem item, IEnumerable<IDirectCostScheduleItem> allItems, List<IDirectCostScheduleItem> itemsEffected)
        {
            if (itemsEffected.AddUnique(item) == true)
            {
                _childFinder.FindAllDescendants(allItems, item.Id, itemsEffected);
            }
        }

        /// <summary>
        /// Recomputes each given item's effective parent from its parent id against a lookup of all
        /// schedule items, updates only the items whose value differs, and raises one bulk fact for
        /// those changed items.
        /// </summary>
        internal protected void UpdateEffectiveParentIds(Guid projectId, IEnumerable<IDirectCostScheduleItem> allItems, IEnumerable<IDirectCostScheduleItem> items)
        {
            var itemLookup = allItems.ToDictionaryWithCapacity(i => i.Id, i => (ICostScheduleItem)i);
            var itemsChanged = new List<IDirectCostScheduleItem>();

            items.ForEach((i) =>
            {
                var effectiveParentId = _effectiveParentQueryDomainService.GetId(i.ParentId, itemLookup);

                // Unchanged items are left out of the fact, so when none differ the fact is raised
                // with an empty list.
                if (i.EffectiveParentId == effectiveParentId)
                {
                    return;
                }

                itemsChanged.Add(i);

                i.SetEffectiveParentId(projectId, effectiveParentId);
            });

            RaiseBulkParentIdChangeFact(projectId, itemsChanged);
        }

        internal protected void ValidateUpdatingIsHidden(IDirectCostScheduleItem item, bool setIsHiddenValue)
        {
        }

        /// <summary>
        /// Rejects a summation formula with non-blank text on an item that is the direct parent of
        /// any other item in the schedule; a null formula, a non-summation formula or blank text
        /// passes.
        /// </summary>
        private static void ValidateUpdatingFormula(DirectCostSchedule directCostSchedule, IDirectCostScheduleItem item, IFormulaInfo formulaInfo)
        {
            var hasChildItems = directCostSchedule.ItemsById.Values.Any(i => i.ParentId == item.Id);
            if (hasChildItems && formulaInfo != null && formulaInfo.IsSummationFormula && formulaInfo.Text.IsNotNullOrWhiteSpace())
            {
                throw new System.ComponentModel.DataAnnotations.ValidationException("Formula cannot be set when item has sub items.");
            }
        }
    }
}
