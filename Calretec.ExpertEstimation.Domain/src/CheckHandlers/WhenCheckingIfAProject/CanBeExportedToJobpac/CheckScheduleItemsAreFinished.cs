/*
 * Blocks export to Jobpac while any contributing schedule item that is part of the project is not
 * yet Finished. Check loads the project's direct and overhead cost schedules and merges their
 * items into one ICostScheduleItem sequence. It then filters that sequence and adds one message if
 * any item is left.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    /// <summary>
    /// Ensures that all schedule items are finished.
    /// </summary>
    public class CheckScheduleItemsAreFinished : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckScheduleItemsAreFinished(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// Ensures that all schedule items are finished.
        /// </summary>
        public void Check(CanExportToJobpacCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            // OfType gives the direct items the same interface type as the overhead items, so
            // Union can merge them.
            var allScheduleItems = directCostSchedule.ItemsById.Values
                .OfType<ICostScheduleItem>()
                .Union<ICostScheduleItem>(overheadCostSchedule.ItemsById.Values);

            // All three conditions must hold. Items that are not contributing, or are excluded
            // from the project, are ignored whatever their ItemState, so only the remaining items
            // need to reach Finished.
            var unfinishedContributingSI = allScheduleItems
                .Where(csi => csi.IsContributingItem
                              && !csi.ExcludedFromProject
                              && csi.ItemState != CostScheduleItemState.Finished);

            // Any runs the deferred query and stops at the first match.
            if (unfinishedContributingSI.Any())
            {
                check.Messages.Add("All schedule items must be finished.");
            }
        }
    }
}
