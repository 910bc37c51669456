/*
 * These methods apply batches of client edits to items of a project's direct cost schedule:
 * resource links, matrix item identifiers, units, project exclusion, item types, item states and
 * nominations. Each loads the schedule through _directCostScheduleRepository.GetForWrite with
 * UnitOfWork, looks up each request's item in ItemsById and calls the item's setter. Problems go
 * into a FailedUpdatedItems map keyed by item id instead of being thrown. When a setter throws
 * ValidationException, a message carrying the item's current, unchanged value is queued on
 * UnitOfWork. ValidateUpdatingProvisionalSum is a separate check that blocks a provisional sum on
 * an item that has children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Throws ValidationException when the item is the parent of any other item in allItems and
        /// requestValue passes IsNotNullOrZero. For example, an item with two children rejects 150,
        /// while a childless item accepts it.
        /// </summary>
        protected internal void ValidateUpdatingProvisionalSum(
            List<IDirectCostScheduleItem> allItems,
            IDirectCostScheduleItem item,
            decimal? requestValue)
        {
            // This scans every item, so the cost grows with the size of allItems for each call.
            var isProvision = allItems.Any(i => i.ParentId == item.Id);
            var isContribution = item.Mode == CostScheduleItemMode.Standard
                                 && allItems.Any(
                                     i => i.ParentId == item.Id
                                          && (i.IsContributingItem));

            // The check looks only at requestValue and the item's children. An existing sum on the
            // item is never consulted.
            if ((isProvision || isContribution) && requestValue.IsNotNullOrZero())
            {
                throw new ValidationException("Provisional Sum cannot be set on an item that has sub items.");
            }
        }


        /// <summary>
        /// Links each requested item to a resource in the project's resource schedule. The resource
        /// schedule is loaded read-only because it is only used to check that ids exist.
        /// </summary>
        public UpdateDirectCostScheduleResourcesResponse UpdateResources(
        Guid projectId,
        int clientId,
        IEnumerable<UpdateDirectCostScheduleItemResourcesRequestDto> requests)
        {
            var directCostSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var resourceSchedule = this._resourceScheduleRepository.GetForRead(projectId);
            var response = new UpdateDirectCostScheduleResourcesResponse();

            foreach (var request in requests)
            {
                // IdMap gets an entry for every request that carries a resource id, mapping the id
                // to itself. This happens before any check, so failed requests are included.
                if (request.ResourceId.HasValue)
                {
                    response.IdMap[request.ResourceId.Value] = request.ResourceId.Value;
                }

                // The resource check runs before the item lookup. A missing resource is therefore
                // reported and skipped with continue, even when the item id is also unknown.
                if (request.ResourceId.IsNotNullOrEmpty() && !resourceSchedule.ItemsById.ContainsKey(request.ResourceId.Value))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { $"Resource with Id \'{request.ResourceId}\' does not exist in the project" });

                    continue;
                }

                // An unknown item id ends the whole batch here. Later requests are not processed,
                // but changes already made to earlier items remain on the aggregate loaded for
                // write.
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn\'t exist" });

                    return response;
                }

                try
                {
                    updatedItem.SetResource(projectId, request.ResourceId);
                }
                catch (ValidationException ex)
                {
                    response.FailedUpdatedItems.Add(updatedItem.Id, new[] { ex.Message });
                    // The queued message carries the resource id the item still holds after the
                    // rejected change.
                    UnitOfWork.QueueMessage(new CostScheduleItemResourceChangedMessage(projectId, clientId, updatedItem.Id, updatedItem.ResourceId));
                }
            }

            return response;
        }


        /// <summary>
        /// Sets matrix item identifiers on items. Each identifier is checked against the matrices
        /// loaded read-only for the project.
        /// </summary>
        public UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse UpdateMatrixItemIdentifiers(
        Guid projectId,
        int clientId,
        IEnumerable<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> requests)
        {
            var directCostSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var matricesSchedule = this._matricesRepository.GetForRead(projectId);
            var response = new UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse();

            foreach (var request in requests)
            {
                // As in UpdateResources, a missing item returns the response at once and leaves
                // the remaining requests unprocessed.
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn\'t exist" });

                    return response;
                }

                // An identifier that fails this check is reported without calling the setter and
                // without queuing a message. Processing then moves on to the next request.
                if (HasInvalidMatrixItemIdentifier(matricesSchedule, request.MatrixItemIdentifier))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { $"Matrix Item with Identifier '{request.MatrixItemIdentifier}' does not exist in the project." });
                }
                else
                {
                    try
                    {
                        updatedItem.SetMatrixItemIdentifier(projectId, request.MatrixItemIdentifier);
                    }
                    catch (ValidationException ex)
                    {
                        response.FailedUpdatedItems.Add(updatedItem.Id, new string[] { ex.Message });
                        // Only the item whose setter threw appears in
                        // MatrixItemIdentifierByItemId, paired with its unchanged identifier.
                        UnitOfWork.QueueMessage(
                            new DirectCostScheduleItemMatrixItemsChangedMessage(projectId, clientId)
                            {
                                MatrixItemIdentifierByItemId = new Dictionary<Guid, MatrixItemIdentifier>
                                {
                                    {updatedItem.Id, updatedItem.MatrixItemIdentifier}
                                }
                            });
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Sets the unit text of each requested item. The only checks here are whether the item
        /// exists and what SetUnit throws.
        /// </summary>
        public UpdateDirectCostScheduleUnitsResponse UpdateUnits(
        Guid projectId,
        int clientId,
        IEnumerable<UpdateDirectCostScheduleItemUnitsRequestDto> requests)
        {
            var projectSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleUnitsResponse();

            foreach (var request in requests)
            {
                // An unknown id stops the batch and returns what has been collected so far.
                if (!projectSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn\'t exist" });

                    return response;
                }

                try
                {
                    updatedItem.SetUnit(projectId, request.Unit);
                }
                catch (ValidationException ex)
                {
                    response.FailedUpdatedItems.Add(updatedItem.Id, new[] { ex.Message });
                    // Reports the unit the item still holds after the rejected change.
                    UnitOfWork.QueueMessage(new CostScheduleItemUnitChangedMessage(projectId, clientId, updatedItem.Id, updatedItem.Unit));
                }
            }

            return response;
        }


        /// <summary>
        /// Sets or clears ExcludedFromProject on each requested item. It follows the same
        /// stop-on-missing-item flow as UpdateUnits.
        /// </summary>
        public UpdateDirectCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(
        Guid projectId,
        int clientId,
        IEnumerable<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> requests)
        {
            var directCostSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleExcludeFromProjectResponse();

            foreach (var request in requests)
            {
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn\'t exist" });

                    return response;
                }

                try
                {
                    updatedItem.SetExcludedFromProject(projectId, request.ExcludedFromProject);
                }
                catch (ValidationException ex)
                {
                    response.FailedUpdatedItems.Add(updatedItem.Id, new[] { ex.Message });
                    // The message carries a one-entry dictionary with the item's unchanged
                    // exclusion flag.
                    UnitOfWork.QueueMessage(
                        new DirectCostScheduleItemExcludedFromProjectsChangedMessage(
                            projectId,
                            clientId)
                        {
                            ExcludedValuesByItemId = new Dictionary<Guid, bool>
                            {
                                {updatedItem.Id, updatedItem.ExcludedFromProject}
                            }
                        });
                }
            }

            return response;
        }


        /// <summary>
        /// Changes item types and returns enough data for the caller to undo the change. That data
        /// includes each item's type and hidden flag from before the batch and the id of the
        /// undoable operation.
        /// </summary>
        public UpdateDirectCostScheduleItemTypesResponse UpdateItemTypes(
        Guid projectId,
        int clientId,
        IEnumerable<UpdateDirectCostScheduleItemItemTypesRequestDto> requests)
        {
            var directCostSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Snapshots the original values before any setter runs. Only requested ids that exist
            // in the schedule get an entry. requests is enumerated here and again in the loop, so
            // it must give the same sequence both times.
            var revertItemPropertiesById = directCostSchedule
                .ItemsById
                .Values
                .Where(i => requests.Any(r => r.Id == i.Id))
                .ToDictionaryWithCapacity(i => i.Id,
                    v => new RevertDirectCostScheduleItemTypeDto()
                    {
                        OriginalItemType = v.ItemType,
                        OriginalIsHiddenState = v.IsHidden
                    });

            var failedItemUpdates = new Dictionary<Guid, string[]>();
            var itemsWithWarnings = new Dictionary<Guid, string[]>();

            // Unlike the other batch methods, an unknown id here is recorded and the loop
            // continues.
            foreach (var request in requests)
            {
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    failedItemUpdates.Add(request.Id, new[] { "Item doesn\'t exist" });

                    continue;
                }

                try
                {
                    // Rate-only items cannot be hidden, so a hidden item is unhidden before its
                    // type is set. For example, a hidden item moved to RateOnly ends up with
                    // IsHidden false and gets a warning entry. An item that is not hidden gets no
                    // warning.
                    if (updatedItem.IsHidden && request.ItemType == CostScheduleItemType.RateOnly)
                    {
                        updatedItem.SetIsHidden(projectId, false);

                        itemsWithWarnings.Add(
                            updatedItem.Id,
                            new[]
                            {
                                "Some of the items that have been made Rate-Only are no longer Hidden. Rate-Only items cannot be hidden."
                            });
                    }

                    updatedItem.SetItemType(projectId, request.ItemType);
                }
                catch (ValidationException ex)
                {
                    failedItemUpdates.Add(updatedItem.Id, new[] { ex.Message });
                    // A failed item loses its snapshot entry, so ItemPropertiesBeforeUpdate
                    // describes only the items whose type change went through.
                    revertItemPropertiesById.Remove(updatedItem.Id);
                    // This message, unlike most here, is built from projectId alone and carries
                    // the item's unchanged type.
                    UnitOfWork.QueueMessage(
                        new DirectCostScheduleItemItemTypesChangedMessage(
                            projectId)
                        {
                            ItemTypesById = new Dictionary<Guid, CostScheduleItemType>
                            {
                                {updatedItem.Id, updatedItem.ItemType}
                            }
                        });
                }
            }

            // UndoableOperationId links this response to the undo operation recorded by UnitOfWork
            // for the batch.
            var response = new UpdateDirectCostScheduleItemTypesResponse()
            {
                ItemPropertiesBeforeUpdate = revertItemPropertiesById,
                FailedUpdatedItems = failedItemUpdates,
                UpdatedItemWithWarnings = itemsWithWarnings,
                UndoableOperationId = UnitOfWork.UndoableOperation.Id
            };

            return response;
        }


        /// <summary>
        /// Sets the item state on each requested item, skipping items whose mode or quoted status
        /// rules them out.
        /// </summary>
        public UpdateDirectCostScheduleItemStatesResponse UpdateItemStates(
        Guid projectId,
        int clientId,
        IEnumerable<UpdateDirectCostScheduleItemItemStatesRequestDto> requests)
        {
            var directCostSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var directCostScheduleItems = directCostSchedule.ItemsById;
            var response = new UpdateDirectCostScheduleItemStatesResponse();

            foreach (var request in requests)
            {
                // An unknown id is recorded in FailedUpdatedItems and the remaining requests
                // still run.
                if (!directCostScheduleItems.TryGetValue(request.Id, out var updatedItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn\'t exist" });

                    continue;
                }

                // Text-only (heading) items change state only when they are a contributing formula.
                // Quoted items are never changed. Skipped items get no failure entry, so the
                // client sees them as accepted.
                if (updatedItem.Mode != CostScheduleItemMode.TextOnly || updatedItem.IsContributingFormula)
                {
                    if (!updatedItem.IsQuoted)
                    {
                        try
                        {
                            // Only ValidationException is caught here. Any other exception leaves
                            // this method.
                            updatedItem.SetItemState(projectId, request.ItemState);
                        }
                        catch (ValidationException ex)
                        {
                            response.FailedUpdatedItems.Add(updatedItem.Id, new[] { ex.Message });
                            // Only this method writes rejected changes to the Serilog log, in
                            // addition to the failure entry.
                            Log.Error(ex, "An error occurred when updating an item state.");
                            UnitOfWork.QueueMessage(
                                new DirectCostScheduleItemItemStatesChangedMessage(
                                    projectId)
                                {
                                    ItemStatesById = new Dictionary<Guid, CostScheduleItemState>
                                    {
                                        {updatedItem.Id, updatedItem.ItemState}
                                    }
                                });
                        }
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Applies a nomination type and value along with the spread flags, the locked sell rate
        /// and the zero-sell text, all in one SetNomination call per item.
        /// </summary>
        public DirectCostScheduleUpdateNominationsResponse UpdateNominations(Guid projectId, int clientId,
            IEnumerable<UpdateDirectCostScheduleItemNominationRequestDto> requests)
        {
            var directCostSchedule = this._directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new DirectCostScheduleUpdateNominationsResponse();
            foreach (var request in requests)
            {
                // The failure text names the request's line number rather than its id, though the
                // failure entry is still keyed by request.Id. The loop continues with the next
                // request.
                if (!directCostSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    response.FailedUpdatedItems.Add(request.Id,
                        new[]
                        {
                        $"Could not locate the direct cost schedule Item with line number {request.LineNumber}."
                        });

                    continue;
                }

                try
                {
                    updatedItem.SetNomination(projectId, request.NominationType, request.NominationValue,
                        request.LockedSellRate,
                        request.ReceivesOverhead,
                        request.ReceivesMargin,
                        request.ReceivesPreAdjustments,
                        request.ReceivesPostAdjustments,
                        request.ReceivesHidden,
                        request.ReceivesRiskAndOpportunities,
                        request.ZeroSellText);
                }
                catch (ValidationException ex)
                {
                    // This failure is keyed by request.Id, which equals updatedItem.Id because the
                    // item was found under that id.
                    response.FailedUpdatedItems.Add(request.Id, new[] { $"{ex.Message}" });

                    // The message carries every nomination field the item still holds, so all of
                    // them are reported together after a rejection.
                    UnitOfWork.QueueMessage(
                        new BulkDirectCostSchedItemNominationChangedMessage(projectId, clientId)
                        {
                            ChangedItems = new Dictionary<Guid, DirectCostScheduleItemNominationChangedDto>
                            {
                                {
                                    updatedItem.Id,
                                    new DirectCostScheduleItemNominationChangedDto(updatedItem.NominationType,
                                        updatedItem.NominationValue,
                                        updatedItem.LockedSellRate,
                                        updatedItem.ReceivesOverheadSpread,
                                        updatedItem.ReceivesMarginSpread,
                                        updatedItem.ReceivesPreAdjustmentSpread,
                                        updatedItem.ReceivesPostAdjustmentSpread,
                                        updatedItem.ReceivesHiddenItemSpread,
                                        updatedItem.ReceivesRiskAndOpportunitiesSpread,
                                        updatedItem.ZeroSellText)
                                }
                            }
                        }
                    );
                }
            }

            return response;
        }
    }
}
