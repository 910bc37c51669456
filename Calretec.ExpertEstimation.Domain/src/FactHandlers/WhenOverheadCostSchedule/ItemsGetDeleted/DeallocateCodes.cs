/*
 * When overhead cost schedule items are removed, strips from every code every allocation that
 * points at a removed item, both direct item allocations and allocations to that item's cost
 * estimate lines, and requests an estimated-cost recalculation for each code set that changed. The
 * project's code sets are loaded for write through the unit of work, each code in each set is
 * scanned, and the two private helpers report whether they removed anything.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.ItemsGetDeleted
{
    public class DeallocateCodes : EventHandlerBase,
        IHandle<OverheadCostScheduleItemsRemoved>,
        IHandleFacts
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public DeallocateCodes(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(OverheadCostScheduleItemsRemoved fact)
        {
            // A hash set of removed item ids gives constant-time lookups in both helpers.
            var deletedIds = fact.Items.Select(csi => csi.Id).ToHashSet();
            var codeSets = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            foreach (var codeSet in codeSets.Items)
            {
                var hasChanges = false;
                foreach (var code in codeSet.Items)
                {
                    // The helper call sits before the || so it runs for every code even after a
                    // change was found; writing hasChanges first would short-circuit and skip the
                    // removals.
                    hasChanges = RemoveAllocationsToItemId(code, deletedIds) || hasChanges;
                    hasChanges = RemoveAllocationsToItemCostEstimateLines(code, deletedIds) || hasChanges;
                }
                if (hasChanges)
                {
                    // This sits inside the per-set loop, so a project with several changed code
                    // sets requests the calculation once per changed set.
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts, false);
                }
            }
        }

        #region Private Members -------------------------------------------------------------------

        /// <summary>
        /// Returns true only if at least one item allocation key matched a removed id. The matches
        /// are copied into an array first, so the allocation collection is not being enumerated
        /// while entries are removed from it.
        /// </summary>
        private static bool RemoveAllocationsToItemId(ICode code, ISet<Guid> removedIds)
        {
            var allocations = code.OverheadCostScheduleItems.Where(a => removedIds.Contains(a.Key)).ToArray();
            if (allocations.Any() == false)
            {
                return false;
            }
            foreach (var allocation in allocations)
            {
                code.RemoveOverheadScheduleItem(allocation.Key);
            }
            return true;
        }

        /// <summary>
        /// Flattens each matching schedule item entry into (schedule item id, estimate line id)
        /// pairs, e.g. item X with lines L1 and L2 gives (X, L1) and (X, L2), then removes each
        /// pair; returns false when no entry matched.
        /// </summary>
        private static bool RemoveAllocationsToItemCostEstimateLines(ICode code, ISet<Guid> removedIds)
        {
            var allocations =
                code.OverheadCostScheduleCostEstimateLines.Where(a => removedIds.Contains(a.Key))
                    .SelectMany(a =>
                    {
                        var scheduleItemId = a.Key;
                        return a.Value.Select(ceAlloc => (ScheduleItemId: scheduleItemId, EstimateLineId: ceAlloc));
                    })
                    .ToArray();
            if (allocations.Any() == false)
            {
                return false;
            }
            foreach (var allocation in allocations)
            {
                code.RemoveOverheadCostScheduleEstimateLine(allocation.ScheduleItemId, allocation.EstimateLineId);
            }
            return true;
        }
        #endregion
    }
}
