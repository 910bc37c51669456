/*
 * Indents and outdents direct cost schedule items by rewriting their parent and effective parent
 * IDs on a schedule loaded for write, then raising one bulk parent-change fact for everything
 * touched. Outdent works bottom-up: it moves each requested item to its grandparent, makes the
 * following lines that fall under it its children, and records the displaced sibling IDs for an
 * undo step. Indent works top-down: it places each item under the nearest preceding sibling and
 * refreshes stale effective parents of its descendants. Indent also returns each item's original
 * hidden flag, which a later outdent can restore. CanItemBecomeAParent gates both directions.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// originalIsHiddenValues may be null; it is only read when an outdented item ends up at
        /// the top level.
        /// </summary>
        public UpdateDirectCostScheduleOutdentResponse OutdentScheduleItems(Guid projectId, List<Guid> requestIds, IDictionary<Guid, bool> originalIsHiddenValues)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var updatedItemsFlattenedList = new List<IDirectCostScheduleItem>();
            var updatedItems = new List<IDirectCostScheduleItem>();
            var updatedItemsWithWarnings = new Dictionary<Guid, string[]>();
            var previousParentId = new Dictionary<Guid, Guid[]>(); // Key is the original parent ID, array is the items that were assigned to that parent directly.
            // Requested IDs not found in the schedule are dropped without a warning, and the rest
            // are processed from the highest line number down.
            var orderedItemsToOutdent = requestIds
                .Where(directCostSchedule.ItemsById.ContainsKey)
                .Select(i => directCostSchedule.ItemsById[i])
                .OrderByDescending(i => i.LineNumber)
                .ToArray();
            for (int index = 0; index < orderedItemsToOutdent.Length; index++)
            {
                var item = orderedItemsToOutdent[index];
                // An item already re-parented as an adopted child earlier in this call is not
                // outdented again.
                if (updatedItemsFlattenedList.Contains(item))
                    continue;
                var thisItem = item;
                // A top-level item has no parent entry, so it is skipped without a warning.
                if (!directCostSchedule.ItemsById.TryGetValue(thisItem.ParentId, out var parentToOutdent)) // Cannot outdent where there is no parent!
                    continue;
                var previousChildIds = new List<Guid>();
                // Only lines after this item are considered; these are the lines that will sit
                // under it once it moves up a level.
                var futureEffectiveChildrenOfThisItem = directCostSchedule.ItemsById.Values
                    .Where(csi => csi.LineNumber > thisItem.LineNumber)
                    .GetFutureEffectiveChildrenForOutdent(thisItem)
                    .OfType<IDirectCostScheduleItem>()
                    .ToArray();
                // These are the later siblings that currently share this item's parent. The
                // comparison must happen before SetParentId below changes that parent, because the
                // IDs are recorded for undo.
                var directOriginalChildrenOfThisParent = futureEffectiveChildrenOfThisItem
                    .Where(csi => csi.ParentId == item.ParentId)
                    .ToArray();
                if (!CanItemBecomeAParent(thisItem))
                {
                    // An item that cannot hold children is refused only when some line that would
                    // fall under it was not itself requested. If every such line is also being
                    // outdented, the move goes ahead.
                    if (futureEffectiveChildrenOfThisItem.Any(directCostScheduleItem => !requestIds.Contains(directCostScheduleItem.Id)))
                    {
                        updatedItemsWithWarnings.Add(thisItem.Id, new[]
                        {
                            $"Unable to make line {thisItem.LineNumber} an item with sub items because line {thisItem.LineNumber} is a summation formula or a provisional sum."
                        });
                        continue;
                    }
                }
                previousChildIds.AddRange(directOriginalChildrenOfThisParent.Select(i => i.Id));
                // The grandparent becomes the new parent; when the old parent was top level this
                // is Guid.Empty. The effective parent is looked up only after the parent ID is
                // set.
                thisItem.SetParentId(projectId, parentToOutdent.ParentId);
                thisItem.SetEffectiveParentId(projectId, _effectiveParentQueryDomainService.GetId(thisItem.ParentId, directCostSchedule.ItemsById));
                foreach (var item2 in futureEffectiveChildrenOfThisItem)
                {
                    var itemParentId = thisItem.Id;
                    // Only former siblings are re-pointed to this item. Deeper descendants keep
                    // their own parent and only have their effective parent rewritten.
                    if (item2.ParentId == parentToOutdent.Id)
                    {
                        item2.SetParentId(projectId, itemParentId);
                        updatedItemsFlattenedList.Add(item2);
                    }
                    var itemEffectiveParentId = _effectiveParentQueryDomainService.GetId(itemParentId, directCostSchedule.ItemsById);
                    item2.SetEffectiveParentId(projectId, itemEffectiveParentId);

                    updatedItems.Add(item2);
                }
                // The hidden flag captured by IndentScheduleItems is restored only once the item
                // is back at the top level.
                if (originalIsHiddenValues != null && originalIsHiddenValues.ContainsKey(thisItem.Id) && thisItem.ParentId == Guid.Empty)
                {
                    thisItem.SetIsHidden(projectId, originalIsHiddenValues[thisItem.Id]);
                }
                updatedItems.Add(thisItem);
                // An entry is made only when the outdent displaced siblings. For example, old
                // parent P with earlier entry [A] and new children [B, C] becomes P → [A, B, C].
                if (previousChildIds.Any())
                {
                    // Keyed by the old parent; if two outdented items share that parent, their
                    // entries are combined.
                    previousParentId[parentToOutdent.Id] = previousParentId.TryGetValue(parentToOutdent.Id, out var existingChildIds)
                        ? existingChildIds.Concat(previousChildIds).ToArray()
                        : previousChildIds.ToArray();
                }
            }
            // The fact carries the adopted children plus every item collected in updatedItems.
            updatedItemsFlattenedList.AddRange(updatedItems);
            if (previousParentId.Any())
            {
                // The undo step is registered only when at least one outdent displaced siblings.
                UnitOfWork.UndoableOperation.Include<UndoDirectOutdentStep>(step =>
                {
                    step.ProjectId = projectId;
                    step.PreviousParentAssignments = previousParentId;
                });
            }
            RaiseBulkParentIdChangeFact(projectId, updatedItemsFlattenedList);

            // IdsOutdented lists the adopted lines as well as the requested items that moved.
            return new UpdateDirectCostScheduleOutdentResponse
            {
                IdsOutdented = updatedItems.Select(i => i.Id).ToList(),
                FailedUpdatedItems = updatedItemsWithWarnings,
                UndoableOperationId = UnitOfWork.UndoableOperation.Id
            }; ;
        }

        /// <summary>
        /// When an undoable operation ID is given and undoing it succeeds, the parent eligibility
        /// check below is bypassed.
        /// </summary>
        public UpdateDirectCostScheduleIndentResponse IndentScheduleItems(
            Guid projectId,
            IEnumerable<Guid> requestIds,
            Guid? undoableOperationId)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var updatedItemsFlattenedList = new List<IDirectCostScheduleItem>();
            var updatedItemsWithWarnings = new Dictionary<Guid, string[]>();
            var updatedItemsWithFailures = new Dictionary<Guid, string[]>();
            var originalIsHiddenValues = new Dictionary<Guid, bool>();
            // Undo is invoked first, and only when an ID is supplied; the && short-circuits it
            // otherwise.
            var isUndo = undoableOperationId.HasValue && _undoableOperationManager.Undo(undoableOperationId.Value);

            var directCostScheduleItemsWithParentIds = directCostSchedule.ItemsById.Values.GetItemsByParentId();

            var orderedItemsToIndent = requestIds
                .Where(directCostSchedule.ItemsById.ContainsKey)
                .Select(i => directCostSchedule.ItemsById[i])
                .OrderBy(i => i.LineNumber)
                .ToArray();
            foreach (var item in orderedItemsToIndent)
            {
                if (updatedItemsFlattenedList.Contains(item))
                    continue;

                var thisItem = item;
                // The new parent is the nearest preceding line with the same parent; a line with
                // none is skipped.
                var newParent = directCostSchedule.ItemsById.Values
                    .Where(csi => csi.ParentId == thisItem.ParentId && csi.LineNumber < thisItem.LineNumber)
                    .OrderByDescending(csi => csi.LineNumber)
                    .FirstOrDefault();

                // The first line under a parent has no preceding sibling and is skipped without a
                // warning.
                if (newParent == null)
                    continue;

                if (CanItemBecomeAParent(newParent) || isUndo)
                {
                    // The hidden flag is captured before any change, so OutdentScheduleItems can
                    // later put it back.
                    originalIsHiddenValues.Add(thisItem.Id, thisItem.IsHidden);

                    //Set ParentId and Parents
                    var parentId = newParent.Id;
                    var effectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, directCostSchedule.ItemsById);
                    thisItem.SetParentId(projectId, parentId);
                    thisItem.SetEffectiveParentId(projectId, effectiveParentId);

                    // Set Ancestors even for nested items - as we need to keep their relationship up to date as well
                    var futureEffectivChildrenOfThisItem = directCostSchedule.ItemsById.Values
                            .Where(csi => csi.LineNumber > thisItem.LineNumber)
                        .GetEffectiveChildren(thisItem)
                        .OfType<IDirectCostScheduleItem>()
                        .ToArray();

                    foreach (var item2 in futureEffectivChildrenOfThisItem)
                    {
                        var itemEffectiveParentId =
                            _effectiveParentQueryDomainService.GetId(item2.ParentId, directCostSchedule.ItemsById);
                        // Only descendants whose stored effective parent is stale are written, and
                        // they receive the value computed here.
                        if (item2.EffectiveParentId != itemEffectiveParentId)
                        {
                            item2.SetEffectiveParentId(projectId, itemEffectiveParentId);
                            updatedItemsFlattenedList.Add(item2);
                        }
                    }

                    // A line placed under a contributing item is reset to a project-level extra
                    // margin of zero.
                    if (newParent.IsContributingItem)
                    {
                        thisItem.SetApplyMarginToItemType(projectId, ApplyMarginToItemType.Project);
                        thisItem.SetMarginType(projectId, MarginType.ExtraMargin);
                        thisItem.SetMarginValue(projectId, decimal.Zero);
                    }

                    updatedItemsFlattenedList.Add(thisItem);
                }
                else
                {
                    // An ineligible parent leaves the item unchanged and reports a warning keyed
                    // by the item's ID.
                    updatedItemsWithWarnings.Add(thisItem.Id, new[]
                    {
                        $"Unable to make line {thisItem.LineNumber} a sub item of line {newParent.LineNumber} because line {newParent.LineNumber} is a summation formula or a provisional sum."
                    });
                }
            }
            RaiseBulkParentIdChangeFact(projectId, updatedItemsFlattenedList);

            // IdsIndented includes descendants whose effective parent was rewritten as well as the
            // indented items.
            return new UpdateDirectCostScheduleIndentResponse
            {
                IdsIndented = updatedItemsFlattenedList.Select(i => i.Id).ToList(),
                FailedUpdatedItems = updatedItemsWithWarnings,
                UpdatedItemsWithWarnings = updatedItemsWithFailures,
                OriginalIsHiddenValues = originalIsHiddenValues
            };
        }
        /// <summary>
        /// Provisional items and non-contributing formulas cannot have sub items.
        /// </summary>
        public static bool CanItemBecomeAParent(ICostScheduleItem sibling) => sibling.Mode != CostScheduleItemMode.Provisional && !sibling.IsNonContributingFormula;

        private void RaiseBulkParentIdChangeFact(Guid projectId, List<IDirectCostScheduleItem> items)
        {
            // No fact is raised when nothing changed.
            if (items.None())
                return;
            DomainFacts.Raise(new DirectCostScheduleBulkItemParentIdChanged(projectId)
            {
                CostScheduleItems = items.ToArray()
            });
        }

        /// <summary>
        /// Unlike the parent-change fact, this one is raised even for an empty list; the
        /// ineligibility flag is passed through as given.
        /// </summary>
        private void RaiseBulkItemQuantityChangeFact(Guid projectId, List<ICostScheduleItem> items, bool ineligibleCostEstimateLinesExist)
        {
            DomainFacts.Raise(new CostScheduleBulkQuantityChanged(projectId)
            {
                CostScheduleItems = items.ToArray(),
                IneligileCostEstimateLinesExist = ineligibleCostEstimateLinesExist
            });
        }
    }
}
