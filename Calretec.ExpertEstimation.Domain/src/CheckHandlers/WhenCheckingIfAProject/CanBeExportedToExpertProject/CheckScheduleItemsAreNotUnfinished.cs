/*
 * Merges the direct and overhead cost schedule items. It adds a message if any item that
 * contributes and is not excluded from the project is still in the Unfinished state.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckScheduleItemsAreNotUnfinished : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckScheduleItemsAreNotUnfinished(IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            this._directCostScheduleRepository = directCostScheduleRepository;
            this._overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            var unfinishedScheduleItems = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>().Union(overheadCostSchedule.ItemsById.Values)
                                                            .Where(csi => csi.IsContributingItem && csi.ExcludedFromProject == false && csi.ItemState == CostScheduleItemState.Unfinished);

            if (unfinishedScheduleItems.Any())
            {
                // The code tests only for Unfinished, so every other state passes this check.
                check.Messages.Add("All Schedule Items must be either Finished or Checked.");
            }
        }
    }
}
