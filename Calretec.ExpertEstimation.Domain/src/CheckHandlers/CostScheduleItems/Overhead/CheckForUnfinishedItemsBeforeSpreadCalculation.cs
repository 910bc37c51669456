/*
 * Collects the ids of unfinished overhead cost schedule items for the spread-calculation check. It
 * reads the project's overhead schedule from the repository, filters the items in two steps and
 * stores the ids on the check object, which carries the answer back to the caller.
 */
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Overhead
{
    [UsedImplicitly]
    public class CheckForUnfinishedItemsBeforeSpreadCalculation : CheckHandlerBase,
        ICarryOutChecks<UnfinishedOverheadCostScheduleItemsForSpreadCalculationCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckForUnfinishedItemsBeforeSpreadCalculation(IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(UnfinishedOverheadCostScheduleItemsForSpreadCalculationCheck check)
        {
            var items = _overheadCostScheduleRepository.GetForRead(check.ProjectId, false).ItemsById.Values;
            // An item qualifies when it is in Standard mode or is a contributing formula, and is
            // also Unfinished and not excluded from the project. An excluded Unfinished Standard
            // item is left out, and with no matches the result is an empty array, not null.
            check.UnfinishedOverheadScheduleItemIds = items
                .Where(item => item.Mode == CostScheduleItemMode.Standard || item.IsContributingFormula)
                .Where(item => item.ItemState == CostScheduleItemState.Unfinished && !item.ExcludedFromProject)
                .Select(item => item.Id)
                .ToArray();
        }
    }
}
