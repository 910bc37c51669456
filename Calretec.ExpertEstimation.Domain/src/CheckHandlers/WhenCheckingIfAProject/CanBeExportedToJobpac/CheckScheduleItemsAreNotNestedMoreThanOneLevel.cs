/*
 * Blocks export to Jobpac when a schedule item's parent has a parent of its own, so sub-items may
 * be at most one level deep. Check merges the project's direct and overhead cost schedule items
 * and indexes them by Id, so a parent can be found in either schedule. One message is added if any
 * item is two or more levels deep.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    /// <summary>
    /// Ensures that schedule items are not nested more than one level in the hiearachy.
    /// </summary>
    public class CheckScheduleItemsAreNotNestedMoreThanOneLevel : CheckHandlerBase,
        ICarryOutChecks<CanExportToJobpacCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckScheduleItemsAreNotNestedMoreThanOneLevel(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// Ensures that schedule items are not nested more than one level in the hiearachy.
        /// </summary>
        public void Check(CanExportToJobpacCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            var allScheduleItemsById = directCostSchedule.ItemsById.Values
                .OfType<ICostScheduleItem>()
                .Union<ICostScheduleItem>(overheadCostSchedule.ItemsById.Values)
                .ToDictionaryWithCapacity(item => item.Id);

            // A ParentId of Guid.Empty marks a top-level item. Say A is top-level, B sits under A
            // and C sits under B. C's parent B has a non-empty ParentId, so the message is added,
            // whereas B on its own would pass. A ParentId that is not a key in the dictionary
            // makes the indexer throw KeyNotFoundException.
            if (
                allScheduleItemsById
                    .Where(
                        kvp => kvp.Value.ParentId != Guid.Empty &&
                               allScheduleItemsById[kvp.Value.ParentId].ParentId != Guid.Empty)
                    .Any())
            {
                check.Messages.Add("Sub-items can only be 1 level deep.");
            }
        }
    }
}
