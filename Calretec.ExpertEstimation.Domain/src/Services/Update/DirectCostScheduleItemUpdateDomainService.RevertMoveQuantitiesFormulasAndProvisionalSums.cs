/*
 * Reverses an earlier move of direct cost schedule items and applies batch edits to estimated
 * quantities, formulas and provisional sums, each on a schedule loaded for write through the unit
 * of work. RevertMoveItems runs guard checks in a fixed order and returns a response naming the
 * first problem found. Only when every check passes does it restore the old line numbers, formulas
 * and parents. The three update methods share a pattern: stop the whole batch at the first unknown
 * item id, apply the item setter, and on a ValidationException record the failure and queue a
 * message carrying the item's current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.Services.Update;

public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates,
                                                                 IDirectCostScheduleItemUpdateDomainService {
    /// <summary>
    /// Each guard returns early and sets exactly one response field, so the caller learns only the
    /// first problem. Checking for orphans comes before the line checks. The changed-lines check
    /// runs before the removed-lines check. A response with no fields set means the revert was
    /// applied.
    /// </summary>
    public DirectCostScheduleRevertMoveResponse RevertMoveItems(Guid projectId, DirectCostScheduleRevertMoveRequest request) {
        var costSchedule       = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
        // Holds only schedule items whose ids appear as request keys. A requested id with no
        // surviving item is simply absent here, which is what the removed-lines check relies on.
        var itemUpdateByItemId = costSchedule.ItemsById.Values.Where(i => request.ItemProperties.Keys.Contains(i.Id)).ToDictionaryWithCapacity(i => i.Id, i => i);
        if (GetItemsThatWillBeOrphansBeforeMove(request.OriginalMovedCostScheduleItemIds, costSchedule.ItemsById.Values.ToArray()).Any()) {
            return new DirectCostScheduleRevertMoveResponse { WillLeaveOrphanChildItems = true };
        }
        var incompatibleLines = GetLinesThatHaveChangedBeforeRevertMove(request, itemUpdateByItemId).ToArray();
        if (incompatibleLines.Any()) {
            // Lines are reported by the line number they were given by the move, the number the
            // user currently sees.
            return new DirectCostScheduleRevertMoveResponse { IncompatibleLineNumbers = incompatibleLines.Select(i => i.NewLineNumber).ToList() };
        }
        var removedLines = GetLinesThatAreRemovedBeforeRevertMove(request, itemUpdateByItemId).ToArray();
        if (removedLines.Any()) {
            return new DirectCostScheduleRevertMoveResponse { RemovedLines = removedLines.Count() };
        }
        var removedParentLines = GetRemovedParentLinesBeforeRevertMove(request, costSchedule).ToArray();
        if (removedParentLines.Any()) {
            return new DirectCostScheduleRevertMoveResponse { RemovedParentLines = removedParentLines.Count() };
        }
        // Restores line number, formula, parent and effective parent from the Old values recorded
        // at move time. The cast exposes the setters that take the project id.
        foreach (var ip in request.ItemProperties) {
            var i = (ICostScheduleItem) itemUpdateByItemId[ip.Key];
            i.SetLineNumber(projectId, ip.Value.OldLineNumber);
            var formula = _formulaFactory.Create(ip.Value.OldFormula);
            i.SetFormula(projectId, formula);
            i.SetParentId(projectId, ip.Value.OldParentId);
            i.SetEffectiveParentId(projectId, ip.Value.OldEffectiveParentId);
        }
        // Facts are raised once for the whole batch after every item is restored, rather than once
        // per item.
        RaiseBulkParentIdChangeFact(projectId, itemUpdateByItemId.Values.ToList());
        DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, itemUpdateByItemId.Values.ToArray()));
        return new DirectCostScheduleRevertMoveResponse();
    }

    /// <summary>
    /// An entry counts when a non-empty old parent or old effective parent no longer exists in the
    /// schedule. Guid.Empty means no parent and is never reported. For example, an old parent id
    /// that is absent from ItemsById flags the entry even if its old effective parent is
    /// Guid.Empty.
    /// </summary>
    private static IEnumerable<KeyValuePair<Guid, RevertMoveItemDetailsDto>> GetRemovedParentLinesBeforeRevertMove(DirectCostScheduleRevertMoveRequest request,
                                                                                                                    DirectCostSchedule             costSchedule) =>
        request.ItemProperties.Where(
            ip => (ip.Value.OldParentId          != Guid.Empty && !costSchedule.ItemsById.ContainsKey(ip.Value.OldParentId)) ||
                  (ip.Value.OldEffectiveParentId != Guid.Empty && !costSchedule.ItemsById.ContainsKey(ip.Value.OldEffectiveParentId)));
    /// <summary>
    /// Selects entries whose Id has no item in the dictionary, meaning the line was deleted after
    /// the move.
    /// </summary>
    private static IEnumerable<RevertMoveItemDetailsDto> GetLinesThatAreRemovedBeforeRevertMove(DirectCostScheduleRevertMoveRequest                         request,
                                                                                                Dictionary<Guid, IDirectCostScheduleItem> updatedCostScheduleItems) =>
        request.ItemProperties.Values.Where(ip => !updatedCostScheduleItems.ContainsKey(ip.Id));

    /// <summary>
    /// A surviving item counts as changed when its line number, formula, parent or effective parent
    /// differs from the New values recorded by the move. That means it was edited after the move,
    /// and reverting would overwrite that edit. Formulas go through AreFormulaEqual instead of a
    /// plain text compare.
    /// </summary>
    private IEnumerable<RevertMoveItemDetailsDto> GetLinesThatHaveChangedBeforeRevertMove(DirectCostScheduleRevertMoveRequest            request,
                                                                                          Dictionary<Guid, IDirectCostScheduleItem> updatedCostScheduleItems) =>
        request.ItemProperties.Values.Where(ip => updatedCostScheduleItems.ContainsKey(ip.Id))
               .Where(ip =>
                          updatedCostScheduleItems[ip.Id].LineNumber != ip.NewLineNumber ||
                          !AreFormulaEqual(updatedCostScheduleItems[ip.Id].Formula, ip.NewFormula) ||
                          updatedCostScheduleItems[ip.Id].ParentId          != ip.NewParentId ||
                          updatedCostScheduleItems[ip.Id].EffectiveParentId != ip.NewEffectiveParentId);

    /// <summary>
    /// Identical text, including both null, is equal at once. A blank value against a non-blank one
    /// is never equal. Otherwise both texts are built with the formula factory and the resulting
    /// objects are compared with Equals.
    /// </summary>
    private bool AreFormulaEqual(string? formula1, string? formula2) {
        if (string.Compare(formula1, formula2, StringComparison.InvariantCulture) == 0) return true;
        if (formula1.IsNullOrWhiteSpace() && formula2.IsNotNullOrWhiteSpace()) return false; 
        if (formula1.IsNotNullOrWhiteSpace() && formula2.IsNullOrWhiteSpace()) return false;
        // Both values are non-blank here, because two blanks are caught by the earlier checks or
        // by the calvetro text compare.
        return _formulaFactory.Create(formula1!).Equals(_formulaFactory.Create(formula2!));
    }

    /// <summary>
    /// clientId is not read here. An unknown id returns at once, so earlier requests stay applied
    /// and later ones are never attempted. Successful updates queue nothing in this method. Only
    /// failures queue a message.
    /// </summary>
    public UpdateDirectCostScheduleEstimatedQuantitiesResponse UpdateEstimateQuantities(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> requests) {
        var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
        var response           = new UpdateDirectCostScheduleEstimatedQuantitiesResponse();
        foreach (var updateItemDetails in requests) {
            if (!directCostSchedule.ItemsById.TryGetValue(updateItemDetails.Id, out var item)) {
                response.FailedUpdatedItems.Add(updateItemDetails.Id, new[] { "Item doesn't exist" });
                return response;
            }
            try {
                item.SetEstimatedQuantity(projectId, updateItemDetails.EstimatedQuantity);
            } catch (ValidationException ex) {
                response.FailedUpdatedItems.Add(item.Id, new[] { ex.Message });
                // The message carries the item's estimated quantity as it stands after the failed
                // set.
                UnitOfWork.QueueMessage(new DirectCostScheduleItemEstimatedQuantitiesChangedMessage(projectId) {
                    EstimatedQuantityByItemId = new Dictionary<Guid, decimal?> { { item.Id, item.EstimatedQuantity } }
                });
            }
        }
        return response;
    }

    /// <summary>
    /// Works item by item. Each item gets a formula validation and a set, an optional pro rata on
    /// its linked estimate, and a message for failures or for ineligible estimate lines. Effective
    /// parents are recomputed once after the loop from the items collected along the way.
    /// </summary>
    public UpdateDirectCostScheduleItemFormulaProrataResponse UpdateFormulas(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemFormulaRequestDto> requests) {
        var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
        List<DirectCostScheduleItemPreviousStateForFormulaProrataDto> previousStateForFormulaProrataList = new();
        var                                                           response                            = new UpdateDirectCostScheduleItemFormulaProrataResponse(previousStateForFormulaProrataList);
        List<IDirectCostScheduleItem>                                 affectedItemsFroEffectiveParentIds  = new();
        // Every estimate linked from any schedule item is loaded once up front, so the pro rata
        // step can look each one up without further queries.
        var                                                           estimateIds                         = directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
        var                                                           estimatesByIdForUpdating            = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, estimateIds);
        foreach (var updateItemDetails in requests) {
            var estimateShouldBeSettlementUpdateAddition = false;
            if (!directCostSchedule.ItemsById.TryGetValue(updateItemDetails.Id, out var costScheduleItem)) {
                response.FailedUpdatedItems.Add(updateItemDetails.Id, new[] { "Item doesn't exist" });
                return response;
            }

            // Taken before the formula changes, so the recorded previous state describes the item
            // as it was before this edit.
            var reInsertModel = _costScheduleItemReInsertDomainService.ToReInsertModel(projectId, costScheduleItem);
            var isProrataEligibleChanged = false;

            try {
                var formula = _formulaFactory.Create(updateItemDetails.Formula);
                ValidateUpdatingFormula(directCostSchedule, costScheduleItem, formula);
                CostScheduleItemFormulaChangingPreviousStateDto previousState;
                var oldQuantity = costScheduleItem.Quantity;
                // The branch is chosen from the request text. Blank text clears the formula.
                // Summation text sets a summary formula and marks the item for the summation flag
                // in a failure message. Any other text has its quantity calculated and stored with
                // the formula.
                if (updateItemDetails.Formula.IsNullOrWhiteSpace()) {
                    costScheduleItem.SetEmptyFormula(projectId, out previousState);
                } else if (formula.IsSummationFormula && formula.Text.IsNotNullOrWhiteSpace()) {
                    costScheduleItem.SetSummaryFormula(projectId, updateItemDetails.Formula, out previousState);
                    estimateShouldBeSettlementUpdateAddition = true;
                } else {
                    var quantity = _costScheduleQuantityCalculatorDomainService.Calculate(projectId, updateItemDetails.Formula);
                    costScheduleItem.SetQuantityAffectingFormula(projectId, updateItemDetails.Formula, quantity, out previousState);
                }
                // Adds the items whose effective parents this change affects to the shared list
                // used after the loop.
                GetEffectiveParentIds(costScheduleItem, directCostSchedule.ItemsById.Values, affectedItemsFroEffectiveParentIds);
                previousStateForFormulaProrataList.Add(new DirectCostScheduleItemPreviousStateForFormulaProrataDto(reInsertModel, previousState));
                // The quantity after the new formula is applied, paired with oldQuantity for the
                // pro rata ratio.
                var newQuantity = costScheduleItem.Quantity;
                if (updateItemDetails.ApplyProrata) {
                    var updatableCostEstimate = estimatesByIdForUpdating.GetValueOrDefault(costScheduleItem.CostEstimateId);
                    // If the linked estimate is missing, pro rata is skipped. The continue also
                    // skips queuing its quantities message.
                    if (updatableCostEstimate is null) continue; //SM-1399 "But if that Cost Estimate no longer exists, then do not carry out the pro-rata calcs and just continue as you normally would with the rest of the Formula Transaction."
                    // A null quantity is treated as 1 on either side. For example, an item with no
                    // quantity that gets a formula yielding 5 is applied as Apply(1, 5, estimate).
                    var originalCostEstimate = _prorataApplier.Apply(oldQuantity ?? 1, newQuantity ?? 1, updatableCostEstimate);
                    DomainFacts.Raise(new ShardChanged(updatableCostEstimate));
                    // The returned estimate reports whether ineligible lines exist. That decides
                    // whether a quantities message is queued below.
                    isProrataEligibleChanged = originalCostEstimate.IneligibleCostEstimateLinesExist;
                }
            } catch (ValidationException ex) {
                response.FailedUpdatedItems.Add(costScheduleItem.Id, new[] { ex.Message });
                // The failure message reports the item's current formula. The summation flag is
                // true only if the summary branch was reached before the exception.
                UnitOfWork.QueueMessage(new DirectCostScheduleItemFormulasChangedMessage(projectId, clientId) {
                    FormulaByItemId              = new Dictionary<Guid, string?> { { costScheduleItem.Id, costScheduleItem.Formula } },
                    IsSummationFormulaByItemId   = new Dictionary<Guid, bool> { { costScheduleItem.Id, estimateShouldBeSettlementUpdateAddition } }
                });
            }
            // Queued only when the pro rata step found ineligible estimate lines. Items without
            // pro rata, or with a validation failure, queue none.
            if (isProrataEligibleChanged) {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemQuantitiesChangedMessage(projectId) {
                    QuantitiesByItemId                   = new Dictionary<Guid, decimal?> { { costScheduleItem.Id, costScheduleItem.Quantity } },
                    IneligibleCostEstimateLinesExistByItemId = new Dictionary<Guid, bool> { { costScheduleItem.Id, isProrataEligibleChanged } }
                });
            }
        }
        // Effective parents are recalculated for every changed item, even when another item failed
        // validation.
        UpdateEffectiveParentIds(projectId, directCostSchedule.ItemsById.Values, affectedItemsFroEffectiveParentIds);
        
        return response;
    }

    /// <summary>
    /// clientId is passed only into the failure message. Hidden items given a provisional sum are
    /// unhidden with a warning. Previous states are gathered only for items whose update succeeded.
    /// </summary>
    public DirectCostScheduleUpdateProvisionalSumsResponse UpdateProvisionalSums(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemProvisionalSumRequestDto> requests) {
        List<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto> previousState = new();
        var              directCostSchedule                                               = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
        var              response                                                         = new DirectCostScheduleUpdateProvisionalSumsResponse();
        var              itemsWithUpdateWarnings                                          = new Dictionary<Guid, string[]>();
        foreach (var updateItemDetails in requests) {
            if (!directCostSchedule.ItemsById.TryGetValue(updateItemDetails.Id, out var item)) {
                response.FailedUpdatedItems.Add(updateItemDetails.Id, new[] { "Item doesn't exist" });
                // Returning here leaves PreviousStates and UpdatedItemsWithWarnings unassigned on
                // the response, even for items already updated.
                return response;
            }
            try {
                // The validator receives a fresh list of all schedule items on each iteration.
                ValidateUpdatingProvisionalSum(directCostSchedule.ItemsById.Values.ToList(), item, updateItemDetails.ProvisionalSum);
                var isProvisionalHiddenFlagChanged = false;
                // A hidden item given a non-null, non-zero sum is unhidden. For example, a hidden
                // item set to 500 becomes visible and gets the warning, while one set to 0 or null
                // stays hidden.
                if (item.IsHidden && updateItemDetails.ProvisionalSum.IsNotNullOrZero()) {
                    isProvisionalHiddenFlagChanged = true;
                    item.SetIsHidden(projectId, false);
                    itemsWithUpdateWarnings.Add(item.Id,   new[] { "Some of the items that have been made Provisional are no longer Hidden. Provisional items cannot be hidden." });
                }
                item.SetProvisionalSum(projectId, updateItemDetails.ProvisionalSum, out var itemPreviousState);
                // Records whether this call unhid the item, not the item's original hidden flag.
                itemPreviousState.IsHidden = isProvisionalHiddenFlagChanged;
                previousState.Add(itemPreviousState);
            } catch (ValidationException ex) {
                response.FailedUpdatedItems.Add(item.Id, new[] { ex.Message });
                UnitOfWork.QueueMessage(new DirectCostScheduleItemProvisionalSumsChangedMessage(projectId, clientId, false) {
                    ProvisionalSumByItemId = new Dictionary<Guid, decimal?> { { item.Id, item.ProvisionalSum } }
                });
            }
        }
        // Warnings are keyed by item id. An item appearing twice in one request would make Add
        // throw on its second unhide.
        response.PreviousStates = previousState;
        response.UpdatedItemsWithWarnings = itemsWithUpdateWarnings;
        return response;
    }
}
