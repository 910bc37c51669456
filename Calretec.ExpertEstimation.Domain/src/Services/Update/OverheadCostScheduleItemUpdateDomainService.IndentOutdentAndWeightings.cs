/*
 * Indent, outdent, item-weighting and quantity updates for the items of a project's overhead cost
 * schedule. Each method loads the schedule for writing through the repository within the current
 * UnitOfWork and changes the loaded items in place. Failures are collected per item id as message
 * arrays instead of stopping the batch, except where a weighting request names an unknown item.
 * After a parent change, effective parents are recomputed through the effective-parent query
 * service. Indent and outdent then raise one bulk parent-id fact for every item they touched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates,
                                                                        IOverheadCostScheduleItemUpdateDomainService
    {
        public UpdateOverheadCostScheduleIndentResponse IndentScheduleItems(Guid projectId, List<Guid> requestIds, Guid? undoableOperationId)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var itemsToUpdate = new List<IOverheadCostScheduleItem>();
            var failedUpdatedItems = new Dictionary<Guid, string[]>();
            // The Undo call runs only when an operation id is given, and the && stops it from
            // running otherwise. A true result lets the summation-formula check below be bypassed.
            var isUndoOperation = undoableOperationId.HasValue && _undoableOperationManager.Undo(undoableOperationId.Value);

            // This grouping is built once from the parent ids as they stand before any item in
            // this batch is moved.
            var itemsByParentId = overheadCostSchedule.ItemsById.Values.GetItemsByParentId();

            // Items are taken in ascending line order, so the upper of two adjacent requested
            // items is indented first. Ids with no matching item are dropped by TryGetMany.
            foreach (var thisItem in overheadCostSchedule.ItemsById.TryGetMany(requestIds)
                                                         .OrderBy(i => i.LineNumber)
                                                         .ToArray())
            {
                // An item can already be in the list because an earlier indent in this batch
                // changed its effective parent. Such an item is not indented again.
                if (itemsToUpdate.Contains(thisItem))
                    continue;

                if (!itemsByParentId.TryGetValue(thisItem.ParentId, out var siblings))
                    continue;

                // The sibling with the highest line number below this item becomes the new parent.
                var directCostScheduleItem = siblings.Where(i => i.LineNumber < thisItem.LineNumber && i.ParentId == thisItem.ParentId)
                                                     .OrderByDescending(i => i.LineNumber)
                                                     .FirstOrDefault();

                // There is no preceding sibling when the item is the first child of its parent, so
                // it is skipped without being reported as a failure.
                if (directCostScheduleItem == null)
                    continue;

                // A non-contributing formula cannot receive sub items, so the item is reported as
                // failed and left where it is.
                if (directCostScheduleItem.IsNonContributingFormula && !isUndoOperation)
                {
                    failedUpdatedItems.Add(thisItem.Id, new[]
                    {
                        $"Unable to make line {thisItem.LineNumber} a sub item of line {directCostScheduleItem.LineNumber} because line {directCostScheduleItem.LineNumber} is a summation formula."
                    });
                    continue;
                }

                var parentId = directCostScheduleItem.Id;
                var effectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, overheadCostSchedule.ItemsById);

                thisItem.SetParentId(projectId, parentId);
                thisItem.SetEffectiveParentId(projectId, effectiveParentId);

                // Later items that are effective children of the moved item may now resolve to a
                // different effective parent. Only those whose value actually changed are
                // recorded.
                var childrenToUpdate = overheadCostSchedule.ItemsById.Values
                                                           .Where(csi => csi.LineNumber > thisItem.LineNumber)
                                                           .GetEffectiveChildren(thisItem)
                                                           .OfType<IOverheadCostScheduleItem>()
                                                           .ToArray();
                foreach (var csItem in childrenToUpdate)
                {
                    var currentParentId = _effectiveParentQueryDomainService.GetId(csItem.ParentId, overheadCostSchedule.ItemsById);

                    if (csItem.EffectiveParentId == currentParentId)
                        continue;

                    csItem.SetEffectiveParentId(projectId, currentParentId);
                    itemsToUpdate.Add(csItem);
                }

                // Placing an item under a contributing item resets its margin to a project-level
                // extra margin of zero.
                if (directCostScheduleItem.IsContributingItem)
                {
                    thisItem.SetApplyMarginToItemType(projectId, ApplyMarginToItemType.Project);
                    thisItem.SetMarginType(projectId, MarginType.ExtraMargin);
                    thisItem.SetMarginValue(projectId, 0);
                }

                itemsToUpdate.Add(thisItem);
            }

            RaiseBulkParentIdChangeFact(projectId, itemsToUpdate);

            var response = new UpdateOverheadCostScheduleIndentResponse
            {
                IdsIndented = itemsToUpdate.Select(i => i.Id).ToList()
            };
            response.FailedUpdatedItems = failedUpdatedItems;
            return response;
        }

        /// <summary>
        /// Weightings are applied request by request. A request for an unknown id ends the whole
        /// method at once, so earlier weightings stay applied and later requests are never
        /// processed.
        /// </summary>
        public UpdateOverheadCostScheduleItemWeightingsResponse UpdateItemWeightings(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemWeightingsResponse();

            foreach (var request in requests)
            {
                if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var itemToWeight))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    itemToWeight.SetItemWeighting(projectId, request.ItemWeighting);
                }
                catch (ValidationException ex)
                {
                    response.FailedUpdatedItems.Add(itemToWeight.Id, new[] { ex.Message });
                    UnitOfWork.QueueMessage(new OverheadCostScheduleItemItemWeightingsChangedMessage(projectId, clientId)
                    {
                        ItemWeightingsByItemId = new Dictionary<Guid, CostScheduleItemWeighting>
                        {
                            {itemToWeight.Id, itemToWeight.ItemWeighting}
                        }
                    });
                }
            }

            return response;
        }

        public UpdateOverheadCostScheduleOutdentResponse OutdentScheduleItems(Guid projectId, List<Guid> requestIds)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var itemsToUpdate = new List<IOverheadCostScheduleItem>();
            var itemsUpdated = new List<IOverheadCostScheduleItem>();
            var failedUpdatedItems = new Dictionary<Guid, string[]>();
            var previousParentId = new Dictionary<Guid, Guid[]>();

            // Items are handled from the bottom of the schedule upward.
            foreach (var thisItem in overheadCostSchedule.ItemsById.TryGetMany(requestIds)
                                                         .OrderByDescending(i => i.LineNumber)
                                                         .ToArray())
            {
                if (itemsToUpdate.Contains(thisItem))
                    continue;

                // An item whose parent id does not match any schedule item is already at the top
                // level, so it cannot be outdented.
                if (!overheadCostSchedule.ItemsById.TryGetValue(thisItem.ParentId, out var parentCsItem))
                    continue;

                var modifiedIds = new List<Guid>();
                var futureChildrenToUpdate = overheadCostSchedule.ItemsById.Values
                                                                 .Where(csi => csi.LineNumber > thisItem.LineNumber)
                                                                 .GetFutureEffectiveChildrenForOutdent(thisItem)
                                                                 .OfType<IOverheadCostScheduleItem>()
                                                                 .ToArray();
                // These future children still share the item's current parent, which makes them
                // its later siblings. They are the ones that will be re-parented under it, and
                // their ids are recorded for the undo step.
                var futureParentChildrenToUpdate = futureChildrenToUpdate.Where(csi => csi.ParentId == thisItem.ParentId)
                                                                         .ToArray();

                // A summation formula may not gain sub items unless every such child is itself in
                // this outdent request.
                if (thisItem.IsNonContributingFormula && futureChildrenToUpdate.Any(directCostScheduleItem => !requestIds.Contains(directCostScheduleItem.Id)))
                {
                    failedUpdatedItems.Add(thisItem.Id, new[] { $"Unable to make line {thisItem.LineNumber} an item with sub items because line {thisItem.LineNumber} is a summation formula." });
                    continue;
                }

                modifiedIds.AddRange(futureParentChildrenToUpdate.Select(i => i.Id));

                // The new parent is the old parent's parent, and the effective parent is then
                // derived from that.
                thisItem.SetParentId(projectId, parentCsItem.ParentId);
                thisItem.SetEffectiveParentId(projectId, _effectiveParentQueryDomainService.GetId(thisItem.ParentId, overheadCostSchedule.ItemsById));

                foreach (var csItem in futureChildrenToUpdate)
                {
                    // Only items that were children of the old parent change their parent id.
                    // Every future child still gets its effective parent recomputed from this
                    // item.
                    if (csItem.ParentId == parentCsItem.Id)
                    {
                        csItem.SetParentId(projectId, thisItem.Id);
                        itemsToUpdate.Add(csItem);
                    }

                    var parentIdMayChange = _effectiveParentQueryDomainService.GetId(thisItem.Id, overheadCostSchedule.ItemsById);
                    csItem.SetEffectiveParentId(projectId, parentIdMayChange);

                    itemsUpdated.Add(csItem);
                }

                itemsUpdated.Add(thisItem);

                if (modifiedIds.Any())
                {
                    // One entry per old parent; a later item outdented from the same parent
                    // is combined with the earlier entry.
                    previousParentId[parentCsItem.Id] = previousParentId.TryGetValue(parentCsItem.Id, out var existingModifiedIds)
                        ? existingModifiedIds.Concat(modifiedIds).ToArray()
                        : modifiedIds.ToArray();
                }
            }

            // Re-parented siblings can appear twice in the combined list because they were also
            // added to itemsUpdated.
            itemsToUpdate.AddRange(itemsUpdated);

            // An undo step is included only when siblings were actually re-parented. It maps each
            // old parent id to the ids it lost.
            if (previousParentId.Any())
            {
                UnitOfWork.UndoableOperation.Include<UndoOverheadOutdentStep>(step => { step.ProjectId = projectId; step.PreviousParentAssignments = previousParentId; });
            }

            RaiseBulkParentIdChangeFact(projectId, itemsToUpdate);

            // The reported ids include the re-parented and effective-parent-updated children as
            // well as the requested items.
            var response = new UpdateOverheadCostScheduleOutdentResponse
            {
                IdsOutdented = itemsUpdated.Select(i => i.Id).ToList()
            };
            response.FailedUpdatedItems = failedUpdatedItems;
            response.UndoableOperationId = UnitOfWork.UndoableOperation.Id;
            return response;
        }

        /// <summary>
        /// Unknown ids are ignored. A prorata request whose cost estimate is not loaded is skipped
        /// before its quantity is set.
        /// </summary>
        public void UpdateQuantityFromDefines(Guid projectId, IEnumerable<UpdateQuantityRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var updatedCsItems = new List<ICostScheduleItem>();
            // The cost estimates for every item in the schedule are loaded up front, so each
            // request can look up its estimate by id.
            var csItemCostEstimateIds = overheadCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, csItemCostEstimateIds);
            foreach (var request in requests)
            {
                var prorateApplied = false;

                if (overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var updatedItem))
                {
                    if (request.ApplyProrata)
                    {
                        var costEstimate = costEstimatesById.GetValueOrDefault(updatedItem.CostEstimateId);
                        if (costEstimate == null)
                            continue;

                        // A missing previous or new value counts as zero, both here and when the
                        // quantity is set below.
                        var impactOnCostEstimates = _prorataApplier.Apply(request.PreviousValue.GetValueOrDefault(), request.NewValue.GetValueOrDefault(), costEstimate);
                        DomainFacts.Raise(new ShardChanged(costEstimate));
                        // The flag passed to the quantity setter comes from whether ineligible
                        // estimate lines exist, not from whether prorata was requested.
                        prorateApplied = impactOnCostEstimates.IneligibleCostEstimateLinesExist;
                    }

                    // A ValidationException is caught and discarded, so a rejected quantity leaves
                    // the item unchanged and is not reported to the caller.
                    try
                    {
                        updatedItem.SetQuantityFromCalculation(projectId, request.NewValue.GetValueOrDefault(), prorateApplied);
                        updatedCsItems.Add(updatedItem);
                    }
                    catch (ValidationException) { }
                }
            }
        }
    }
}
