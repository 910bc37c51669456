/*
 * Applies batched edits to a project's overhead cost schedule items: restoring quantities after
 * undoing an operation, replacing an item's cost estimate, and setting excluded-from-project,
 * resource, unit, item state and item type. Each public method loads the schedule for writing
 * through the repository with the shared UnitOfWork, finds each requested item in ItemsById and
 * calls that item's setter. When a setter throws ValidationException, the message goes into the
 * response's FailedUpdatedItems and a change message carrying the value the item still holds is
 * queued on the UnitOfWork. RestoreQuantity gathers the items it touched and then recomputes their
 * effective parent ids through UpdateEffectiveParentIds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService
        : DomainServiceThatWritesAggregates
        , IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Recomputes the effective parent of each item in items, resolving parents against every
        /// item in allItems. Only items whose value actually changes are updated and collected.
        /// That collected list, which may be empty, is passed to RaiseBulkParentIdChangeFact in one
        /// call after the loop.
        /// </summary>
        private void UpdateEffectiveParentIds(
            Guid projectId,
            IEnumerable<IOverheadCostScheduleItem> allItems,
            IEnumerable<IOverheadCostScheduleItem> items)
        {
            // ToDictionary throws if allItems holds two items with the same Id, so ids must be
            // unique. Values are typed as ICostScheduleItem for the query service.
            var itemLookup = allItems.ToDictionary(i => i.Id, i => i as ICostScheduleItem);

            var itemsChanged = new List<IOverheadCostScheduleItem>();

            items.ForEach(i =>
            {
                var effectiveParentId = _effectiveParentQueryDomainService.GetId(i.ParentId, itemLookup);
                // An unchanged effective parent gets no setter call and is left out of the bulk
                // fact.
                if (i.EffectiveParentId == effectiveParentId)
                {
                    return;
                }

                itemsChanged.Add(i);
                i.SetEffectiveParentId(projectId, effectiveParentId);
            });

            RaiseBulkParentIdChangeFact(projectId, itemsChanged);
        }

        /// <summary>
        /// Rejects a non-blank summation formula on an item that has children. A child is any item
        /// in the schedule whose ParentId equals this item's Id.
        /// </summary>
        private static void ValidateUpdatingFormula(
            OverheadCostSchedule overheadCostSchedule,
            IOverheadCostScheduleItem item,
            IFormulaInfo formulaInfo)
        {
            // The throw needs all four conditions. For example, an item with one child and a
            // summation formula with non-blank text throws. The same item passes with a null
            // formulaInfo, a non-summation formula or blank text, and a childless item always
            // passes.
            if (overheadCostSchedule.ItemsById.Values.Any(i => i.ParentId == item.Id)
                && formulaInfo != null && formulaInfo.IsSummationFormula && formulaInfo.Text.IsNotNullOrWhiteSpace())
            {
                throw new ValidationException("Formula cannot be set when item has sub items.");
            }
        }

        /// <summary>
        /// Restores each requested item's quantity from its preserved state and, where the item's
        /// cost estimate can be loaded, restores that estimate's lines too. It ends by recomputing
        /// effective parents for the items collected along the way.
        /// </summary>
        public OverheadCostScheduleRestoreQuantityResponse RestoreQuantity(
            Guid projectId,
            IEnumerable<OverheadCostScheduleItemQuantityRestoreDto> requests,
            Guid undoableOperationId)
        {
            // The undoable operation is undone before the schedule is loaded for writing.
            _undoableOperationManager.Undo(undoableOperationId);

            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var updatedItems = new List<IOverheadCostScheduleItem>();
            // Collects the cost estimate ids of every item in the schedule, not only the requested
            // ones. The HashSet removes duplicates so that all estimates are fetched in one call.
            var itemCostEstimates = overheadCostSchedule
                                    .ItemsById
                                    .Values
                                    .Select(i => i.CostEstimateId)
                                    .ToHashSet();

            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(
                projectId,
                itemCostEstimates);

            foreach (var request in requests)
            {
                // An unknown id throws and stops the batch. Items already restored earlier in the
                // loop have been changed in memory by then.
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var item))
                {
                    throw new OverheadCostScheduleItemNotFoundException(request.Id);
                }

                item.RestoreQuantityFromPreservedState(projectId, request.PreviousQuantityState.PreviousQuantityState, false);

                // GetValueOrDefault gives null when no estimate was returned for this id. In that
                // case only the quantity is restored: no lines are restored, no fact is raised and
                // the item is not collected.
                var matchingCostEstimate = costEstimatesById.GetValueOrDefault(item.CostEstimateId);
                if (matchingCostEstimate is not null)
                {
                    RestoreCostEstimateLines(
                        projectId,
                        matchingCostEstimate,
                        request.PreviousQuantityState.OriginalCostScheduleItem);

                    DomainFacts.Raise(
                        new OverheadCostScheduleItemCostEstimateUpdated(projectId, item));

                    // updatedItems is a local list that only this call can add to. Items reach the
                    // effective-parent recompute below only through this branch.
                    GetEffectiveParentIds(item, overheadCostSchedule.ItemsById.Values, updatedItems);
                }
            }

            UpdateEffectiveParentIds(projectId, overheadCostSchedule.ItemsById.Values, updatedItems);

            return new OverheadCostScheduleRestoreQuantityResponse();
        }

        /// <summary>
        /// Replaces the cost estimate linked to one schedule item with the DTO's content. It then
        /// raises a reset fact and a fact holding the item's prorata eligibility. That eligibility
        /// is worked out from the updated estimate and the item's current Quantity.
        /// </summary>
        public WebServices.CostEstimate.UpdateOverheadCostScheduleItemCostEstimateResponse UpdateCostEstimate(
            Guid projectId,
            Guid scheduleItemId,
            Calretec.ExpertEstimation.Dtos.CostEstimates.UpdateCostEstimateDto costEstimateDto)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // A missing item throws before the cost estimate service is called.
            if (!overheadCostSchedule.ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                throw new OverheadCostScheduleItemNotFoundException(scheduleItemId);
            }

            var updatedCostEstimate = _costEstimatesUpdateDomainService.UpdateCostEstimateFromDto(
                projectId,
                scheduleItem.CostEstimateId,
                costEstimateDto);

            DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateReset(projectId, scheduleItem));

            var isEligibleForProrataChange = CostEstimateValidator
                                             .IsEligibleForProrataChange(updatedCostEstimate, scheduleItem.Quantity);

            DomainFacts.Raise(new OverheadCostScheduleItemIsEligibleForProrataChanged(
                projectId,
                scheduleItem.Id,
                isEligibleForProrataChange));

            return new WebServices.CostEstimate.UpdateOverheadCostScheduleItemCostEstimateResponse();
        }

        /// <summary>
        /// Sets ExcludedFromProject for each requested item.
        /// </summary>
        public UpdateOverheadCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(
            Guid projectId,
            int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleExcludeFromProjectResponse();

            foreach (var request in requests)
            {
                // An unknown id is reported and ends the whole batch at once. Later requests are
                // not processed, while items set earlier in the loop stay changed.
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var matchingOverheadCostScheduleItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    matchingOverheadCostScheduleItem.SetExcludedFromProject(
                        projectId,
                        request.ExcludedFromProject);
                }
                catch (ValidationException vex)
                {
                    response.FailedUpdatedItems.Add(matchingOverheadCostScheduleItem.Id, new[] { vex.Message });
                    UnitOfWork.QueueMessage(
                        new OverheadCostScheduleItemExcludedFromProjectsChangedMessage(projectId, clientId)
                        {
                            ExcludedValuesByItemId = new Dictionary<Guid, bool>
                            {
                                { matchingOverheadCostScheduleItem.Id, matchingOverheadCostScheduleItem.ExcludedFromProject }
                            }
                        });
                }
            }

            return response;
        }

        /// <summary>
        /// Sets or clears the resource of each requested item. Each resource id must exist in the
        /// project's resource schedule, which is loaded for reading only.
        /// </summary>
        public UpdateOverheadCostScheduleResourcesResponse UpdateResources(
            Guid projectId,
            int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemResourcesRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            var response = new UpdateOverheadCostScheduleResourcesResponse();

            foreach (var request in requests)
            {
                // IdMap maps each supplied resource id to itself. It is filled before the item and
                // resource checks, so it also includes ids from requests that fail later.
                if (request.ResourceId.HasValue)
                {
                    response.IdMap[request.ResourceId.Value] = request.ResourceId.Value;
                }

                // Unlike the unit, type, state and exclusion updates, an unknown item id here
                // throws instead of being reported in the response.
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var matchingOverheadCostScheduleItem))
                {
                    throw new OverheadCostScheduleItemNotFoundException(request.Id);
                }

                // A ResourceId that passes IsNotNullOrEmpty must be a key of the resource
                // schedule's ItemsById. If it is not, the request is reported and skipped, and the
                // loop goes on with the next one.
                if (request.ResourceId.IsNotNullOrEmpty() && !resourceSchedule.ItemsById.ContainsKey(request.ResourceId.Value))
                {
                    response.FailedUpdatedItems.Add(
                        request.Id,
                        new[] { $"Resource with Id '{request.ResourceId}' does not exist in the project" });
                    continue;
                }

                try
                {
                    matchingOverheadCostScheduleItem.SetResource(projectId, request.ResourceId);
                }
                catch (ValidationException vex)
                {
                    response.FailedUpdatedItems.Add(matchingOverheadCostScheduleItem.Id, new[] { vex.Message });
                    UnitOfWork.QueueMessage(
                        new CostScheduleItemResourceChangedMessage(
                            projectId,
                            clientId,
                            matchingOverheadCostScheduleItem.Id,
                            matchingOverheadCostScheduleItem.ResourceId));
                }
            }

            return response;
        }

        /// <summary>
        /// Sets the unit of each requested item. An unknown id is reported and stops the batch, and
        /// rejected units are reported along with a queued message holding the item's current Unit.
        /// </summary>
        public UpdateOverheadCostScheduleUnitsResponse UpdateUnits(
            Guid projectId,
            int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemUnitsRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleUnitsResponse();

            foreach (var request in requests)
            {
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var matchingOverheadCostScheduleItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    matchingOverheadCostScheduleItem.SetUnit(projectId, request.Unit);
                }
                catch (ValidationException vex)
                {
                    response.FailedUpdatedItems.Add(matchingOverheadCostScheduleItem.Id, new[] { vex.Message });
                    UnitOfWork.QueueMessage(
                        new CostScheduleItemUnitChangedMessage(
                            projectId,
                            clientId,
                            matchingOverheadCostScheduleItem.Id,
                            matchingOverheadCostScheduleItem.Unit));
                }
            }

            return response;
        }

        /// <summary>
        /// Sets the item state of each requested item, except for the excluded items described
        /// below.
        /// </summary>
        public UpdateOverheadCostScheduleItemStatesResponse UpdateItemStates(
            Guid projectId,
            int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemItemStatesRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemStatesResponse();

            foreach (var request in requests)
            {
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var matchingOverheadCostScheduleItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                // Disallow changing item states for these items
                if ((matchingOverheadCostScheduleItem.Mode != CostScheduleItemMode.Standard
                     && !matchingOverheadCostScheduleItem.IsContributingFormula)
                    || matchingOverheadCostScheduleItem.IsQuoted)
                {
                    continue;
                }

                try
                {
                    matchingOverheadCostScheduleItem.SetItemState(
                        projectId,
                        request.ItemState);
                }
                catch (ValidationException vex)
                {
                    response.FailedUpdatedItems.Add(
                        matchingOverheadCostScheduleItem.Id,
                        new[] { vex.Message });

                    // This message is built with a null clientId rather than the clientId
                    // argument. It holds the ItemState the item kept after the rejected change.
                    UnitOfWork.QueueMessage(
                        new OverheadCostScheduleItemItemStatesChangedMessage(
                            projectId,
                            clientId: null)
                        {
                            ItemStatesById = new Dictionary<Guid, CostScheduleItemState>
                            {
                                { matchingOverheadCostScheduleItem.Id, matchingOverheadCostScheduleItem.ItemState }
                            }
                        });
                }
            }

            return response;
        }

        /// <summary>
        /// Sets the item type of each requested item, with no mode or quote filter. An unknown id
        /// is reported and stops the batch.
        /// </summary>
        public UpdateOverheadCostScheduleItemTypesResponse UpdateItemTypes(
            Guid projectId,
            int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemItemTypesRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemTypesResponse();

            foreach (var request in requests)
            {
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var matchingOverheadCostScheduleItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    matchingOverheadCostScheduleItem.SetItemType(projectId, request.ItemType);
                }
                catch (ValidationException vex)
                {
                    response.FailedUpdatedItems.Add(
                        matchingOverheadCostScheduleItem.Id,
                        new[] { vex.Message });

                    // As in UpdateItemStates, the queued message has a null clientId and carries
                    // the ItemType the item still holds.
                    UnitOfWork.QueueMessage(
                        new OverheadCostScheduleItemItemTypesChangedMessage(projectId, clientId: null)
                        {
                            ItemTypesById = new Dictionary<Guid, CostScheduleItemType>
                            {
                                { matchingOverheadCostScheduleItem.Id, matchingOverheadCostScheduleItem.ItemType }
                            }
                        });
                }
            }

            return response;
        }
    }
}
