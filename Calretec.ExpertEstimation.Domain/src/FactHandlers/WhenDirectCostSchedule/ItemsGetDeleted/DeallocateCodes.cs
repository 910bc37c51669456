/*
 * When direct cost schedule items are removed, this handler strips every code allocation that
 * points at one of them from the project's code sets. Where anything was stripped, it schedules a
 * cash flow resource usage recalculation. Handle puts the removed ids in a set and loads the code
 * sets for writing through the unit of work. It then passes each code to two helpers; each helper
 * removes one kind of allocation and reports whether it removed any.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class DeallocateCodes : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public DeallocateCodes(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // ToHashSet drops duplicate ids. An empty fact gives an empty set, so nothing is
            // removed and no calculation is scheduled.
            var removedIds = fact.Items.Select(csi => csi.Id).ToHashSet();

            var codeSets = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            foreach (var codeSet in codeSets.Items)
            {
                // The flag is reset for each code set, so ScheduleCalculation is called once for
                // every code set that lost at least one allocation.
                var recalculationRequired = false;

                foreach (var code in codeSet.Items)
                {
                    // Each helper call sits on the left of the || so it runs for every code. With
                    // the flag first, short-circuiting would skip the removals once the flag
                    // became true.
                    recalculationRequired = RemoveAllocationsToItemId(code, removedIds) || recalculationRequired;
                    recalculationRequired = RemoveAllocationsToItemCostEstimateLines(code, removedIds) || recalculationRequired;
                }

                if (recalculationRequired)
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage);
                }
            }
        }


        private static bool RemoveAllocationsToItemId(ICode code, ISet<Guid> removedIds)
        {
            // ToArray copies the matches first, so the removal loop does not change the collection
            // it is reading from.
            var itemAllocations = code.DirectScheduleItemAllocations
                .Where(a => removedIds.Contains(a.ScheduleItemId)).ToArray();
            if (!itemAllocations.Any()) return false;

            foreach (var a in itemAllocations)
                code.RemoveDirectScheduleItemAllocation(a.Id);

            return true;
        }

        private static bool RemoveAllocationsToItemCostEstimateLines(ICode code, ISet<Guid> removedIds)
        {
            var costEstimateLineAllocations = code.DirectCostScheduleCostEstimateLines
                .Where(a => removedIds.Contains(a.ScheduleItemId)).ToArray();
            if (!costEstimateLineAllocations.Any()) return false;

            // Estimate line allocations are removed by their schedule item and estimate line pair
            // rather than by an allocation id.
            foreach (var a in costEstimateLineAllocations)
                code.RemoveDirectCostScheduleEstimateLine(a.ScheduleItemId, a.EstimateLineId);

            return true;
        }
    }
}
