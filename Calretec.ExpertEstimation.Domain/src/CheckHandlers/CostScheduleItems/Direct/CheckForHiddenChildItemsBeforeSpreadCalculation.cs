/*
 * Finds the items in a project's direct cost schedule that are hidden but have an effective
 * parent. It returns them on the check object as a map from item id to line number. The handler
 * only reads the schedule through the repository, and the check object carries both the project id
 * in and the result out.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class CheckForHiddenChildItemsBeforeSpreadCalculation : CheckHandlerBase,
        ICarryOutChecks<HiddenDirectCostScheduleChildItemsForSpreadCalculationCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public CheckForHiddenChildItemsBeforeSpreadCalculation(IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(HiddenDirectCostScheduleChildItemsForSpreadCalculationCheck check)
        {
            var projectCostScheduleItems = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values;

            // An item is reported only when both conditions hold, so a hidden item whose
            // EffectiveParentId is the default value is left out.
            check.HiddenChildItemIds = projectCostScheduleItems.Where(i => i.IsHidden && i.EffectiveParentId != default).ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);
        }
    }
}
