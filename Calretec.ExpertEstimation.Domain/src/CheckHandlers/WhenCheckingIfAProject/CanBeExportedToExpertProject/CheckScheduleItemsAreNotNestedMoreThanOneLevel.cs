/*
 * Gathers every direct and overhead schedule item into one dictionary keyed by Id. It then flags
 * any item whose parent itself has a parent, which means nesting deeper than one level. A ParentId
 * of Guid.Empty marks a top-level item.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckScheduleItemsAreNotNestedMoreThanOneLevel : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckScheduleItemsAreNotNestedMoreThanOneLevel(IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            this._directCostScheduleRepository = directCostScheduleRepository;
            this._overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            // Both schedules are merged so a parent can be found even when it sits in the other
            // schedule.
            var allScheduleItemsById = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>()
                                                         .Union(overheadCostSchedule.ItemsById.Values)
                                                         .ToDictionaryWithCapacity(item => item.Id);

            // Every non-empty ParentId must match an item in the merged dictionary, or the indexer
            // throws KeyNotFoundException. For example, take A with an empty parent, B under A and
            // C under B. B passes because A has no parent. C fails because its parent B has parent
            // A.
            var nestedMoreThanOneLevel = allScheduleItemsById
                                         .Where(csi => csi.Value.ParentId != Guid.Empty && allScheduleItemsById[csi.Value.ParentId].ParentId != Guid.Empty);

            if (nestedMoreThanOneLevel.Any())
            {
                check.Messages.Add("Sub-items can only be 1 level deep.");
            }
        }
    }
}
