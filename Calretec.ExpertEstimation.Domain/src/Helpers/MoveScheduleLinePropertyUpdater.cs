/*
 * Moves a set of cost schedule lines to a new insert position and records, per touched item, its
 * old and new line number, formula, parent and effective parent. The moved items are grouped into
 * blocks by the block detector. For each block, the unmoved lines between the block and the insert
 * point are shifted by the block's size. Formulas of unmoved lines are rewritten against the old
 * line numbers. Then the moved lines get consecutive numbers, a new parent and effective parent,
 * and rewritten formulas. The returned dictionary holds the details needed to revert the move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    /// <summary>
    /// Subclasses fix the calculation context T through the protected constructor, which supplies
    /// the matching formula transformer and factory.
    /// </summary>
    public abstract class MoveScheduleLinePropertyUpdater<T>  : IMoveScheduleLinePropertyUpdater
        where T:ICalculationContext 
    {
        /// <summary>
        /// Splits the moved items into LineRangeBlock groups, each with a starting LineNumber and
        /// its IncludedLineNumbers.
        /// </summary>
        private readonly IBlockDetector<ICostScheduleItem> _blockDetector;
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IFormulaTransformer<T> _formulaTransformer;
        private readonly IFormulaFactory<T> _formulaFactory;

        protected MoveScheduleLinePropertyUpdater(IBlockDetector<ICostScheduleItem> blockDetector, 
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IFormulaTransformer<T> formulaTransformer,
            IFormulaFactory<T> formulaFactory)
        {
            _blockDetector = blockDetector;
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _formulaTransformer = formulaTransformer;
            _formulaFactory = formulaFactory;
        }

        public Dictionary<Guid, RevertMoveItemDetailsDto> UpdateLinesForMove<TCostScheduleItemType>(Guid projectId, IEnumerable<Guid> costScheduleItemIds, int insertAtLineNumber, 
            IDictionary<Guid, TCostScheduleItemType> lookup, Guid parentId) where TCostScheduleItemType : ICostScheduleItem
        {
            // Only the lookup entries whose ids are being moved are taken, sorted by their current
            // line number. Ids missing from the lookup are ignored.
            var costPlanesToProcess = lookup.Values.Where(i => costScheduleItemIds.Contains(i.Id)).OrderBy(i => i.LineNumber).ToArray();
            var blocks = _blockDetector.DetectBlocks(costPlanesToProcess.Cast<ICostScheduleItem>().ToArray());
            
            // These are captured before any renumbering, so the formula rewrites can refer to
            // where the moved lines were.
            var oldLineNumbers = costPlanesToProcess.Select(i => i.LineNumber).ToArray();
                
            var itemDetails = new Dictionary<Guid, RevertMoveItemDetailsDto>();

            // This counts the lines from earlier blocks that move down. Those blocks have already
            // pulled the lines after them up, so later blocks need the total to find the shifted
            // range and the final destination.
            var moveDownAccumulatedOffset = 0;
            blocks.ForEach(block =>
            {
                // A block that starts below the insert point moves down. Any other block,
                // including one that starts at the insert point, moves up.
                bool isMovingDown = block.LineNumber < insertAtLineNumber;

                UpdateAffectedLines<TCostScheduleItemType>(
                    projectId: projectId,
                    itemDetails: itemDetails,
                    scheduleItems: lookup.Values.ToArray(),
                    block: block,
                    moveDownAccumulatedOffset: moveDownAccumulatedOffset,
                    insertAtLineNumber: insertAtLineNumber,
                    movedCostScheduleItemIds: costScheduleItemIds,
                    isMovingDown: isMovingDown);

                if (isMovingDown)
                {
                    moveDownAccumulatedOffset += block.IncludedLineNumbers.Count;
                }
            });
            
            // This runs after the unmoved lines are renumbered but before the moved lines are. It
            // only touches unmoved lines that have formulas.
            UpdateFormulaForAffectedLines<TCostScheduleItemType>(itemDetails, projectId, lookup.Values.ToArray(), insertAtLineNumber, oldLineNumbers, costScheduleItemIds);

            int currentDestinationLineNumber = insertAtLineNumber - moveDownAccumulatedOffset;
            
            var orderedLinesBeingMoved = costPlanesToProcess.OrderBy(i => i.LineNumber).ToArray();
            orderedLinesBeingMoved.ForEach(i =>
            {
                var rdto = GetOrCreateDefaultRevertMoveItemDetails(itemDetails, i);
                i.SetLineNumber(projectId, currentDestinationLineNumber++);

                //reset the parent unless its parent is one of the lines being moved.

                if (orderedLinesBeingMoved.None(item => item.Id == i.ParentId))
                {
                    i.SetParentId(projectId, parentId);
                }

                // The effective parent is resolved from the parent id that has just been set,
                // using the whole lookup.
                var newEffectiveParent = _effectiveParentQueryDomainService.GetId<TCostScheduleItemType>(i.ParentId, lookup);
                if (i.EffectiveParentId != newEffectiveParent)
                {
                    i.SetEffectiveParentId(projectId, newEffectiveParent);
                }

                // Rename any references to the old line number in any formulas
                if (!string.IsNullOrWhiteSpace(i.Formula))
                {
                    string transformedFormula = _formulaTransformer.TransformLineReferencesForMove(i.Formula, insertAtLineNumber, oldLineNumbers);

                    if (transformedFormula != i.Formula)
                    {
                        var newFormula = _formulaFactory.Create(transformedFormula, false);
                        i.SetFormula(projectId, newFormula);
                    }
                }

                // GetOrCreateDefaultRevertMoveItemDetails captured the old values before the line
                // was changed. Only the new values are refreshed here.
                rdto.NewLineNumber = i.LineNumber;
                rdto.NewFormula = i.Formula;
                rdto.NewParentId = i.ParentId;
                rdto.NewEffectiveParentId = i.EffectiveParentId;
                itemDetails[i.Id] = rdto;
            });
            
            return itemDetails;
        }

        private void UpdateFormulaForAffectedLines<TCostScheduleItemType>(Dictionary<Guid, RevertMoveItemDetailsDto> itemDetails, Guid projectId, TCostScheduleItemType[] scheduleItems, 
            int insertAtLineNumber, int[] includedLineNumbers, IEnumerable<Guid> movedCostScheduleItemIds) where TCostScheduleItemType : ICostScheduleItem
        {
            // Moved items are excluded here because their formulas are rewritten when the moved
            // lines are renumbered.
            var itemsRequiringUpdate = scheduleItems.Where(item => !movedCostScheduleItemIds.Contains(item.Id) && !string.IsNullOrWhiteSpace(item.Formula));

            foreach (var item in itemsRequiringUpdate)
            {
                var rdto = GetOrCreateDefaultRevertMoveItemDetails(itemDetails, item);
                string transformedFormula = _formulaTransformer.TransformLineReferencesForMove(item.Formula, insertAtLineNumber, includedLineNumbers);

                // A details entry is stored only when the formula changed. For an item that no
                // earlier step touched, the entry created here is dropped.
                if (transformedFormula != item.Formula)
                {
                    var newFormula = _formulaFactory.Create(transformedFormula, false);
                    item.SetFormula(projectId, newFormula);

                    rdto.NewFormula = item.Formula;

                    itemDetails[item.Id] = rdto;
                }
            }
        }

        /// <summary>
        /// Returns the existing entry, or a new entry whose old and new values are both the item's
        /// current values. A new entry is not added to the dictionary, so callers must store it.
        /// Because it is called before an item is first changed, it records the item's state from
        /// before the move.
        /// </summary>
        private static RevertMoveItemDetailsDto GetOrCreateDefaultRevertMoveItemDetails(Dictionary<Guid, RevertMoveItemDetailsDto> itemDetails, ICostScheduleItem item)
        {
            if (itemDetails.TryGetValue(item.Id, out RevertMoveItemDetailsDto dto))
            {
                return dto;
            }

            dto = new RevertMoveItemDetailsDto()
            {
                Id = item.Id,
                OldLineNumber = item.LineNumber,
                OldFormula = item.Formula,
                OldParentId = item.ParentId,
                NewLineNumber = item.LineNumber,
                NewFormula = item.Formula,
                NewParentId = item.ParentId,
                OldEffectiveParentId = item.EffectiveParentId,
                NewEffectiveParentId = item.EffectiveParentId
            };

            return dto;
        }
        
        private void UpdateAffectedLines<TCostScheduleItemType>(Guid projectId, Dictionary<Guid, RevertMoveItemDetailsDto> itemDetails, 
            TCostScheduleItemType[] scheduleItems, LineRangeBlock block, int moveDownAccumulatedOffset, int insertAtLineNumber, IEnumerable<Guid> movedCostScheduleItemIds, bool isMovingDown) where TCostScheduleItemType : ICostScheduleItem
        {
            // Moving down, the affected lines run from the block's start, adjusted by the offset,
            // up to but not including the insert point. Moving up, they run from the insert point
            // up to but not including the block's start.
            var lessThanLineNumber = (isMovingDown ? insertAtLineNumber : block.LineNumber);
            var moreThanLineNumber = (isMovingDown ? block.LineNumber - moveDownAccumulatedOffset : insertAtLineNumber);
            
            // The filter reads line numbers as already changed by earlier blocks through
            // SetLineNumber. An unmoved line can therefore be shifted once for each block it lies
            // between.
            var itemsRequiringUpdate = scheduleItems
                .Where(i => !movedCostScheduleItemIds.Contains(i.Id) && i.LineNumber < lessThanLineNumber && i.LineNumber >= moreThanLineNumber).ToArray();

            foreach (var i in itemsRequiringUpdate)
            {
                var rdto = GetOrCreateDefaultRevertMoveItemDetails(itemDetails, i);
                var lineNumber = isMovingDown ? i.LineNumber - block.IncludedLineNumbers.Count : i.LineNumber + block.IncludedLineNumbers.Count;
                i.SetLineNumber(projectId, lineNumber);
                rdto.NewLineNumber = i.LineNumber;
                itemDetails[i.Id] = rdto;
            }
        }
    }
}
