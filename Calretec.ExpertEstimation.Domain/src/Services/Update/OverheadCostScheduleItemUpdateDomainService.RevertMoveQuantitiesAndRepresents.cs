/*
 * Applies user edits to overhead cost schedule items and publishes the outcome as domain facts or
 * queued messages. Reverting a move compares the before-and-after values stored in the request
 * with the loaded schedule, and changes items only when every check passes. Quantity updates can
 * prorate the linked cost estimate, keep each item's prior state for undo, and reset margins on
 * changed items and their descendants, then refresh effective parent ids once at the end.
 * Estimated quantity updates report validation failures per item. Represents updates throw when an
 * item or its cost estimate line is missing, and otherwise reset the estimate and raise
 * eligibility facts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using Serilog;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Each request entry holds an item's values from before the move (Old) and right after it
        /// (New). The checks below return early in a fixed order: orphans, changed lines, removed
        /// lines, removed parents. A caller therefore sees only the first kind of problem found,
        /// and no item is modified unless all checks pass.
        /// </summary>
        public OverheadCostScheduleRevertMoveResponse RevertMoveItems(Guid projectId, OverheadCostScheduleRevertMoveRequest request)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Only items still present in the schedule end up here, keyed by their id; request
            // entries whose items are gone are what the removed-lines check later counts.
            var itemsWithPropertiesToRevert = costSchedule.ItemsById.TryGetMany(request.ItemProperties.Keys).ToDictionaryWithCapacity(i => i.Id);
            if (GetItemsThatWillBeOrphansBeforeMove(request.OriginalMovedCostScheduleItemIds.ToArray(), costSchedule.ItemsById.Values.ToArray()).Any())
            {
                return new OverheadCostScheduleRevertMoveResponse() { WillLeaveOrphanChildItems = true };
            }
            var linesThatHaveChanged = GetLinesThatHaveChangedBeforeRevertMove(request, itemsWithPropertiesToRevert).ToArray();
            if (linesThatHaveChanged.Any())
            {
                //item has gotten out of sync
                return new OverheadCostScheduleRevertMoveResponse() { IncompatibleLineNumbers = linesThatHaveChanged.Select(i => i.NewLineNumber).ToList() };
            }
            var removedLines = GetLinesThatAreRemovedBeforeRevertMove(request, itemsWithPropertiesToRevert).ToArray();
            if (removedLines.Any())
            {
                //item has gotten out of sync
                return new OverheadCostScheduleRevertMoveResponse() { RemovedLines = removedLines.Count() };
            }

            // A non-empty Old parent or effective parent id must still exist in the schedule;
            // Guid.Empty means no parent and is never counted as removed.
            var removedParentLines = GetRemovedParentLinesBeforeRevertMove(request, costSchedule).ToArray();
            if (removedParentLines.Any())
            {
                return new OverheadCostScheduleRevertMoveResponse() { RemovedParentLines = removedParentLines.Count() };
            }

            // Old values are written back in the order line number, formula, parent, effective
            // parent, with the stored formula text parsed again through the formula factory.
            foreach (var itemProperties in request.ItemProperties)
            {
                var item = itemsWithPropertiesToRevert[itemProperties.Key];
                item.SetLineNumber(projectId, itemProperties.Value.OldLineNumber);
                var formula = _formulaFactory.Create(itemProperties.Value.OldFormula);
                item.SetFormula(projectId, formula);
                item.SetParentId(projectId, itemProperties.Value.OldParentId);
                item.SetEffectiveParentId(projectId, itemProperties.Value.OldEffectiveParentId);
            }

            // Facts are raised once for the whole set of reverted items, after every item already
            // holds its old values.
            RaiseBulkParentIdChangeFact(projectId, itemsWithPropertiesToRevert.Values.ToList());
            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, itemsWithPropertiesToRevert.Values.ToArray()));
            return new OverheadCostScheduleRevertMoveResponse();
        }
        private static IEnumerable<KeyValuePair<Guid, RevertMoveItemDetailsDto>> GetRemovedParentLinesBeforeRevertMove(OverheadCostScheduleRevertMoveRequest request, OverheadCostSchedule costSchedule)
        {
            return request.ItemProperties.Where(ip => ip.Value.OldParentId != Guid.Empty && !costSchedule.ItemsById.Values.Any(i => i.Id == ip.Value.OldParentId)
                                        || ip.Value.OldEffectiveParentId != Guid.Empty && !costSchedule.ItemsById.Values.Any(i => i.Id == ip.Value.OldEffectiveParentId));
        }
        private static IEnumerable<RevertMoveItemDetailsDto> GetLinesThatAreRemovedBeforeRevertMove(
            OverheadCostScheduleRevertMoveRequest request, Dictionary<Guid, IOverheadCostScheduleItem> updatedCostScheduleItems)
        {
            // Picks entries whose Id is absent from the loaded items, meaning the item no longer
            // exists in the schedule.
            return request.ItemProperties.Values.Where(ip => !updatedCostScheduleItems.ContainsKey(ip.Id));
        }
        /// <summary>
        /// Formulas go through AreFormulaEqual instead of plain string equality, so a formula whose
        /// text differs but parses to an equal form does not count as a change.
        /// </summary>
        private IEnumerable<RevertMoveItemDetailsDto> GetLinesThatHaveChangedBeforeRevertMove(OverheadCostScheduleRevertMoveRequest request,
                                                                                              Dictionary<Guid, IOverheadCostScheduleItem> updatedCostScheduleItems)
            => request.ItemProperties.Values.Where(ip => updatedCostScheduleItems.ContainsKey(ip.Id))
                                     .Where(ip =>
                                                updatedCostScheduleItems[ip.Id].LineNumber != ip.NewLineNumber
                                                || !AreFormulaEqual(updatedCostScheduleItems[ip.Id].Formula, ip.NewFormula)
                                                || updatedCostScheduleItems[ip.Id].ParentId != ip.NewParentId
                                                || updatedCostScheduleItems[ip.Id].EffectiveParentId != ip.NewEffectiveParentId
                                     );

        /// <summary>
        /// Formulas that differ only in text can still be equal. After an calvetro culture-invariant
        /// text match, a blank formula never equals a non-blank one. Otherwise both formulas are
        /// parsed and the parsed forms are compared.
        /// </summary>
        private bool AreFormulaEqual(string formula1, string formula2)
        {
            // Two null strings compare equal here and return true. A null and an empty formula
            // fall through: both are blank, so neither blank-versus-non-blank branch applies, and
            // they are decided by comparing what the formula factory builds from each.
            if (string.Compare(formula1, formula2, StringComparison.InvariantCulture) == 0)
            {
                return true;
            }
            if (formula1.IsNullOrWhiteSpace() && formula2.IsNotNullOrWhiteSpace())
            {
                return false;
            }
            if (formula1.IsNotNullOrWhiteSpace() && formula2.IsNullOrWhiteSpace())
            {
                return false;
            }
            return _formulaFactory.Create(formula1).Equals(_formulaFactory.Create(formula2));
        }
        
        /// <summary>
        /// Requests are applied one after another against the schedule loaded for write. An unknown
        /// id stops the loop at once and returns only that failure, leaving earlier requests'
        /// quantities already set and later ones untouched.
        /// </summary>
        public UpdateOverheadCostScheduleEstimatedQuantitiesResponse UpdateEstimateQuantities(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> requests)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleEstimatedQuantitiesResponse();
            foreach (var estimatedQuantityUpdateRequestDto in requests)
            {
                if (!costSchedule.ItemsById.TryGetValue(estimatedQuantityUpdateRequestDto.Id, out var item))
                {
                    response.FailedUpdatedItems.Add(estimatedQuantityUpdateRequestDto.Id, new[]{"Item doesn't exist"});
                    return response;
                }

                try
                {
                    item.SetEstimatedQuantity(projectId, estimatedQuantityUpdateRequestDto.EstimatedQuantity);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException e)
                {
                    response.FailedUpdatedItems.Add(item.Id, new[]{e.Message});
                    // On a validation failure the item's current estimated quantity is queued in a
                    // message alongside the failure entry, and the loop goes on with the next
                    // request.
                    UnitOfWork.QueueMessage(new OverheadCostScheduleItemEstimatedQuantitiesChangedMessage(projectId)
                    {
                        EstimatedQuantityByItemId = new Dictionary<Guid, decimal?>()
                        {
                            { item.Id, item.EstimatedQuantity }
                        }
                    });
                    continue;
                }
            }

            return response;
        }
        /// <summary>
        /// Each request sets one item's quantity, optionally prorating the item's linked cost
        /// estimate first. Undo entries and the affected-item list build up across all requests,
        /// and effective parent ids are recomputed once after the loop.
        /// </summary>
        public UpdateOverheadCostScheduleItemQuantityProrataResponse UpdateQuantity(Guid projectId, IEnumerable<UpdateQuantityRequestDto> requests)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var statesForUndo = new List<OverheadCostScheduleItemPreviousStateForQuantityProrataDto>();
            var updatedItems = new List<IOverheadCostScheduleItem>();
            var effectedItems = new List<IOverheadCostScheduleItem>();
            // Cost estimates for every item in the schedule are fetched up front, so the loop only
            // does dictionary lookups; a missing id yields null.
            var costEstimateIds = costSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

            foreach (var request in requests)
            {

                bool proratedLineExists = false;
                if (!costSchedule.ItemsById.TryGetValue(request.Id, out var selectedItem))
                {
                    throw new OverheadCostScheduleItemNotFoundException(request.Id);
                }
                updatedItems.Add(selectedItem);
                // The re-insert model is taken before any change, so the undo entry holds the item
                // as it was.
                var costScheduleItemReInsertModel = _costScheduleItemReInsertDomainService.ToReInsertModel(projectId, selectedItem);
                if (request.ApplyProrata)
                {
                    var parentEstimate = costEstimatesById.GetValueOrDefault(selectedItem.CostEstimateId);
                    if(parentEstimate == null)
                    {
                        // With no linked estimate the request is skipped entirely: no quantity is
                        // set and no undo entry is added.
                        continue;
                    }
                    // Null previous or new values count as zero here; for example, previous null
                    // and new 50 prorates from 0 to 50.
                    var prorataResult = _prorataApplier.Apply(request.PreviousValue.GetValueOrDefault(), request.NewValue.GetValueOrDefault(), parentEstimate);

                    DomainFacts.Raise(new ShardChanged(parentEstimate));
                    // This flag is passed into SetQuantity and into the failure message below, and
                    // stays false when prorata is not requested.
                    proratedLineExists = prorataResult.IneligibleCostEstimateLinesExist;
                }
                CostScheduleItemQuantityChangingPreviousStateDto previousQuantityState = null;
                try
                {
                    selectedItem.SetQuantity(projectId, request.NewValue.GetValueOrDefault(), proratedLineExists, out previousQuantityState);
                    GetEffectiveParentIds(selectedItem, costSchedule.ItemsById.Values, effectedItems);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException)
                {
                    // After a validation error the item and its descendants are not added to the
                    // affected list, and the item's current quantity and prorata flag are queued.
                    // previousQuantityState stays null unless SetQuantity assigned it before
                    // throwing.
                    UnitOfWork.QueueMessage(new OverheadCostScheduleItemQuantitiesChangedMessage(projectId)
                    {
                        QuantitiesByItemId = new Dictionary<Guid, decimal?>()
                        {
                            { selectedItem.Id , selectedItem.Quantity }
                        },
                        IneligibleCostEstimateLinesExistByItemId = new Dictionary<Guid, bool>()
                        {
                            { selectedItem.Id , proratedLineExists }
                        }
                    });
                }

         

                // An undo entry is added for every request that reaches this point, including ones
                // whose quantity failed validation.
                statesForUndo.Add(new OverheadCostScheduleItemPreviousStateForQuantityProrataDto()
                {
                    OriginalCostScheduleItem = costScheduleItemReInsertModel,
                    PreviousQuantityState = previousQuantityState
                });

                // The margin reset covers every item collected so far, including items from
                // earlier requests, so those may be reset again; a null or zero new value leaves
                // margins as they are.
                if(request.NewValue.IsNotNullOrZero())
                {
                    effectedItems.ForEach(i =>
                    {
                        i.SetMarginType(projectId, MarginType.ExtraMargin);
                        i.SetMarginValue(projectId, decimal.Zero);
                        i.SetApplyMarginToItemType(projectId, ApplyMarginToItemType.Project);

                    });
                }

            }
            // Runs once over the combined affected set after all quantities are set.
            UpdateEffectiveParentIds(projectId, costSchedule.ItemsById.Values, effectedItems);
            // The response pairs the undo entries with the id of the current undoable operation.
            return new UpdateOverheadCostScheduleItemQuantityProrataResponse(statesForUndo, UnitOfWork.UndoableOperation.Id);
        }
        /// <summary>
        /// Both aggregates are loaded for read only, and the change itself goes through the cost
        /// estimate update service. A missing schedule item or cost estimate line throws, leaving
        /// changes from earlier requests in place.
        /// </summary>
        public UpdateOverheadCostScheduleItemRepresentsResponse UpdateRepresents(Guid projectId, int clientId, IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> requests)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var costEstimate = _costEstimateAggregateRepository.GetForRead(projectId);
            var response = new UpdateOverheadCostScheduleItemRepresentsResponse();
            foreach (var request in requests.ToList())
            {
                if (!costSchedule.ItemsById.TryGetValue(request.Id, out var item))
                {
                    throw new InvalidOperationException($"Schedule item {request.Id} doesn't exist.");
                }
                if (!costEstimate.ItemsById.TryGetValue(item.CostEstimateId, out var parentCostEstimateItem))
                {
                    throw new InvalidOperationException($"Cost estimate for schedule item {request.Id} not found.");
                }
                // Nothing happens when the represents value already matches, so repeating a
                // request raises no facts.
                if (parentCostEstimateItem.EstimateRepresents != request.EstimateRepresents)
                {
                    var postResetProrataModel = _costEstimatesUpdateDomainService.SetEstimateRepresentsAndAdjustQuantities(projectId, parentCostEstimateItem.Id, request.EstimateRepresents, item.Quantity);
                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateReset(projectId, item));
                    // Eligibility is judged from the model returned by the reset together with the
                    // item's quantity, and is published as its own fact after the reset fact.
                    bool isEligible = CostEstimateValidator.IsEligibleForProrataChange(postResetProrataModel, item.Quantity);
                    DomainFacts.Raise(new OverheadCostScheduleItemIsEligibleForProrataChanged(projectId, item.Id, isEligible));
                }

            }
            return response;
        }
        /// <summary>
        /// Adds the item to the shared list, and adds all its descendants only when AddUnique
        /// reports the item as new. An item already present is not walked again, so overlapping
        /// requests do not repeat the descendant search.
        /// </summary>
        private void GetEffectiveParentIds(IOverheadCostScheduleItem item, IEnumerable<IOverheadCostScheduleItem> allItems, List<IOverheadCostScheduleItem> itemsEffected)
        {
            if (itemsEffected.AddUnique(item))
            {
                _childFinder.FindAllDescendants(allItems, item.Id, itemsEffected);
            }
        }
    }
}
