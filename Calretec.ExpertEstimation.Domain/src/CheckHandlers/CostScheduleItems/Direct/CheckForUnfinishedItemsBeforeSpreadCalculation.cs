/*
 * Collects the ids of direct cost schedule items that are still unfinished and returns them as an
 * array on the check object. The repository is only read for the check's project id, and an empty
 * array means no item matched.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class CheckForUnfinishedItemsBeforeSpreadCalculation : CheckHandlerBase,
        ICarryOutChecks<UnfinishedDirectCostScheduleItemsForSpreadCalculationCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public CheckForUnfinishedItemsBeforeSpreadCalculation(IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(UnfinishedDirectCostScheduleItemsForSpreadCalculationCheck check)
        {
            var projectCostScheduleItems = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values;

            // An item counts when it is in standard mode or is a contributing formula, its state
            // is unfinished, and it is not excluded from the project. For example, a provisional
            // item that is not a contributing formula is skipped even when it is unfinished.
            check.UnfinishedDirectScheduleItemIds = projectCostScheduleItems.Where(item =>
                    (item.Mode == CostScheduleItemMode.Standard || item.IsContributingFormula) &&
                    item.ItemState == CostScheduleItemState.Unfinished &&
                    !item.ExcludedFromProject)
                .Select(item => item.Id).ToArray();
        }
    }
}
