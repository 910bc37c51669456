/*
 * Applies per-item formatting and duration edits to an overhead cost schedule, and restores cost
 * estimate lines from snapshots sent in with revert requests. Each update method loads the
 * schedule for writing within the shared UnitOfWork and looks up each requested item by id. It
 * applies one setter to each item it finds and records each id it cannot find in the response
 * instead of throwing. The two revert methods load the targeted items and their cost estimates,
 * replace each estimate's lines with the snapshot's lines in line-number order, and raise domain
 * facts for the added lines and the affected item. Undo of a relayed operation is handed to the
 * undoable operation manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates,
        IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Requests are handled one by one, so a batch with unknown ids still updates every item
        /// that was found. An id repeated in the batch has its setter called once per occurrence,
        /// and the last value wins.
        /// </summary>
        public UpdateOverheadCostScheduleItemBoldResponse UpdateBold(Guid projectId, int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemBoldRequestDto> requests)
        {
            // The schedule is changed in place through the item setters, and nothing in this
            // method saves it.
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemBoldResponse();

            foreach (var request in requests)
            {
                IOverheadCostScheduleItem item;
                if (overheadCostSchedule.ItemsById.TryGetValue(request.Id, out item))
                {
                    item.SetBold(projectId, request.Bold);
                }
                else
                {
                    // An unknown id is reported with a single message and the loop continues, so a
                    // missing item never aborts the batch.
                    response.FailedUpdatedItems.Add(request.Id, new[] {"Item doesn't exist"});
                }
            }

            return response;
        }

        /// <summary>
        /// Works the same way as UpdateBold, but sets whether a page break comes before the item.
        /// </summary>
        public UpdateOverheadCostScheduleItemPageBreaksResponse UpdatePageBreaks(Guid projectId, int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemPageBreakRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemPageBreaksResponse();

            foreach (var request in requests)
            {
                IOverheadCostScheduleItem item;
                if (overheadCostSchedule.ItemsById.TryGetValue(request.Id, out item))
                {
                    item.SetHasPrecedingPageBreak(projectId, request.HasPreceedingPageBreak);
                }
                else
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] {"Item doesn't exist"});
                }
            }

            return response;
        }

        /// <summary>
        /// Works the same way as UpdateBold, but sets the item's duration type.
        /// </summary>
        public UpdateOverheadCostScheduleItemDurationTypeResponse UpdateDurationTypes(Guid projectId, int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemDurationTypeRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemDurationTypeResponse();

            foreach (var request in requests)
            {
                IOverheadCostScheduleItem item;
                if (overheadCostSchedule.ItemsById.TryGetValue(request.Id, out item))
                {
                    item.SetDurationType(projectId, request.DurationType);
                }
                else
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] {"Item doesn't exist"});
                }
            }

            return response;
        }

        /// <summary>
        /// Works the same way as UpdateBold, but sets the item's duration value.
        /// </summary>
        public UpdateOverheadCostScheduleItemDurationsResponse UpdateDurations(Guid projectId, int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemDurationRequestDto> requests)
        {
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemDurationsResponse();

            foreach (var request in requests)
            {
                IOverheadCostScheduleItem item;
                if (overheadCostSchedule.ItemsById.TryGetValue(request.Id, out item))
                {
                    item.SetDuration(projectId, request.Duration);
                }
                else
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] {"Item doesn't exist"});
                }
            }

            return response;
        }

        /// <summary>
        /// All of the undo work is done by the manager for the operation registered under this id.
        /// </summary>
        public void RevertOverheadCostDataRelayOperation(Guid undoOperationId)
        {
            _undoableOperationManager.Undo(undoOperationId);
        }

        /// <summary>
        /// Target items are taken from the keys of LineIdsToRemovePerScheduleItem, while the
        /// content to restore is read from RestoreEstimatePerItem for each item found. Unlike
        /// RevertClearCostEstimateLines, this method runs no read-only or quoted checks before
        /// changing estimates.
        /// </summary>
        public OverheadCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(
            Guid projectId,
            RevertOverheadCostScheduleCostEstimateLinesPasteRequest request)
        {
            var requestedOverheadCostScheduleItemsIds =
                new HashSet<Guid>(request.LineIdsToRemovePerScheduleItem.Keys);
            // ToArray materialises the items once, so the cost estimate id projection and the loop
            // below work on the same set.
            var overheadCostScheduleItems = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork)
                .ItemsById
                .TryGetMany(requestedOverheadCostScheduleItemsIds)
                .ToArray();
            // The set removes duplicate estimate ids. If two items share one estimate, the
            // estimate is loaded once but reset twice in the loop, and the snapshot of the later
            // item is the one left in place.
            var costEstimateIds =
                overheadCostScheduleItems.Select(i => i.CostEstimateId).ToHashSet();
            var estimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId,
                costEstimateIds);

            foreach (var itemEntity in overheadCostScheduleItems)
            {
                // An item whose estimate was not returned is skipped without error, and no facts
                // are raised for it.
                var costEstimate = estimatesById.GetValueOrDefault(itemEntity.CostEstimateId);
                if (costEstimate != null)
                {
                    var estimateDto = request.RestoreEstimatePerItem[itemEntity.Id];
                    // All current lines are removed first so the restore fully replaces them.
                    // Without this step, the snapshot lines would be added next to the lines that
                    // are already there.
                    costEstimate.RemoveAllLines(projectId);

                    costEstimate.SetMode(estimateDto.Mode);
                    var costEstimateLines = estimateDto.Lines
                        .OrderBy(l => l.LineNumber)
                        .Select(line =>
                        {
                            // The new line keeps the snapshot's Id, so each restored line gets
                            // back its earlier identity.
                            var costEstimateLine = new Domain.Entities.CostEstimateAggregate.CostEstimateLine(
                                line.Id,
                                line.LineNumber,
                                line.Name,
                                line.Quantity,
                                line.Production,
                                line.Number,
                                line.ResourceId,
                                line.MatrixItemIdentifier,
                                line.Formula,
                                line.IsExcluded,
                                line.Highlight,
                                line.IsBold,
                                line.IsUnderlined,
                                line.IsItalics,
                                line.Tags
                            );
                            costEstimate.InsertLine(projectId, costEstimateLine);
                            return costEstimateLine;
                        })
                        .ToArray();

                    // One fact carries every restored line of this estimate. A second fact then
                    // reports the schedule item whose estimate changed.
                    DomainFacts.Raise(new CostEstimateLinesAdded(projectId, costEstimateLines));
                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(projectId, itemEntity));
                }
            }

            return new OverheadCostScheduleItemRevertCostEstimateLinesPasteResponse();
        }

        /// <summary>
        /// Both guards run before any estimate is touched, so a single item that fails a check
        /// makes the whole revert fail and leaves every estimate unchanged.
        /// </summary>
        public OverheadCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(
            Guid projectId, RevertOverheadCostScheduleClearCostEstimateLinesRequest request)
        {
            var requestedOverheadCostScheduleItemsIds =
                new HashSet<Guid>(request.RestoreEstimatePerItem.Keys);
            var overheadCostScheduleItems = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork)
                .ItemsById
                .TryGetMany(requestedOverheadCostScheduleItemsIds)
                .ToArray();

            // The lookup maps each item state to a flag that says whether items in that state are
            // read-only.
            var readOnlyStatusByState = GetReadOnlyStatusByState(projectId);
            if (overheadCostScheduleItems.Any(i => readOnlyStatusByState[i.ItemState]))
            {
                throw new ExpertEstimationException(
                    "Some of the Overhead Cost Schedule Cost Estimates are not able to be reverted as they are currently have a read-only Item State.");
            }

            // A quoted item is one included in a Subcontractor Comparison, as the exception
            // message states, and its estimate must not be restored.
            if (overheadCostScheduleItems.Any(i => i.IsQuoted))
            {
                throw new ExpertEstimationException(
                    "Some of the Overhead Cost Schedule Cost Estimates are not able to be reverted as they are currently included in a Subcontractor Comparison.");
            }

            // From this point on, the restore works the same way as RevertCostEstimateLinesPaste:
            // estimates are loaded once per distinct id, and the snapshot of the last item
            // processed for a shared estimate is the one that remains.
            var costEstimateIds =
                overheadCostScheduleItems.Select(i => i.CostEstimateId).ToHashSet();
            var estimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId,
                costEstimateIds);

            foreach (var itemEntity in overheadCostScheduleItems)
            {
                // An item with no matching estimate is skipped without error.
                var costEstimate = estimatesById.GetValueOrDefault(itemEntity.CostEstimateId);
                if (costEstimate != null)
                {
                    var estimateDto = request.RestoreEstimatePerItem[itemEntity.Id];
                    // Removing the existing lines first makes the result match the snapshot
                    // exactly, not a merge of old and restored lines.
                    costEstimate.RemoveAllLines(projectId);

                    costEstimate.SetMode(estimateDto.Mode);
                    // Sorting by LineNumber fixes the insertion order, and ToArray runs the
                    // inserts right away so they are done before the facts are raised.
                    var costEstimateLines = estimateDto.Lines
                        .OrderBy(l => l.LineNumber)
                        .Select(line =>
                        {
                            var costEstimateLine = new Domain.Entities.CostEstimateAggregate.CostEstimateLine(
                                line.Id,
                                line.LineNumber,
                                line.Name,
                                line.Quantity,
                                line.Production,
                                line.Number,
                                line.ResourceId,
                                line.MatrixItemIdentifier,
                                line.Formula,
                                line.IsExcluded,
                                line.Highlight,
                                line.IsBold,
                                line.IsUnderlined,
                                line.IsItalics,
                                line.Tags
                            );
                            costEstimate.InsertLine(projectId, costEstimateLine);
                            return costEstimateLine;
                        })
                        .ToArray();

                    DomainFacts.Raise(new CostEstimateLinesAdded(projectId, costEstimateLines));
                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(projectId, itemEntity));
                }
            }

            return new OverheadCostScheduleItemRevertClearCostEstimateLinesResponse();
        }

        /// <summary>
        /// Rebuilds an estimate from a re-insert model. The line name is taken from Description
        /// rather than Name.
        /// </summary>
        private static void RestoreCostEstimateLines(Guid projectId,
            IUpdatableCostEstimate estimate,
            CostScheduleItemReInsertModel previousCostScheduleItem)
        {
            // Lines are cleared before the null check. A snapshot with no CostEstimate therefore
            // leaves the estimate with no lines and its current mode unchanged.
            estimate.RemoveAllLines(projectId);

            if (previousCostScheduleItem.CostEstimate != null)
            {
                estimate.SetMode(previousCostScheduleItem.CostEstimate.Mode);

                // Lines are inserted in ascending LineNumber order, and ToArray runs each
                // InsertLine before the fact below is raised.
                var costEstimateLines = previousCostScheduleItem.CostEstimate.Lines
                    .OrderBy(l => l.LineNumber)
                    .Select(line =>
                    {
                        var costEstimateLine = new Domain.Entities.CostEstimateAggregate.CostEstimateLine(
                            line.Id,
                            line.LineNumber,
                            line.Description,
                            line.Quantity,
                            line.Production,
                            line.Number,
                            line.ResourceId,
                            line.MatrixItemIdentifier,
                            line.Formula,
                            line.IsExcluded,
                            line.Highlight,
                            line.IsBold,
                            line.IsUnderlined,
                            line.IsItalics,
                            line.Tags
                        );
                        estimate.InsertLine(projectId, costEstimateLine);
                        return costEstimateLine;
                    })
                    .ToArray();

                // Only the lines-added fact is raised here. No
                // OverheadCostScheduleItemCostEstimateUpdated fact is raised, unlike in the two
                // public revert methods.
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, costEstimateLines));
            }
        }
    }
}
