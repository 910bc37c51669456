/*
 * Answers whether the project's overhead cost schedule holds any parent-child nesting. It reads
 * the schedule and looks for an item that is not a root, then sets the boolean result on the check
 * object.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Overhead
{
    [UsedImplicitly]
    public class CheckIfThereAreParentChildRelationships : CheckHandlerBase, ICarryOutChecks<ParentChildRelationshipExistsCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckIfThereAreParentChildRelationships(IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(ParentChildRelationshipExistsCheck check)
        {
            var items = _overheadCostScheduleRepository.GetForRead(check.ProjectId, false).ItemsById.Values;
            // Any stops at the first non-root item, and an empty schedule yields false. Result is
            // assigned on every call, so any earlier value is overwritten.
            check.Result = items.Any(IsChildItem);
        }

        private bool IsChildItem(ICostScheduleItem item)
        {
            return item.IsRoot == false;
        }
    }
}
