/*
 * Tests each reinsert request in a check against a project's overhead cost schedule and records a
 * message for every request whose parent can no longer be found. Messages are appended to the
 * check's CheckResults, which is never cleared here.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Overhead
{
    public class CheckParentsExist : CheckHandlerBase, ICarryOutChecks<CanOverheadItemsBeReInsertedCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CheckParentsExist(IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Check(CanOverheadItemsBeReInsertedCheck check)
        {
            var projectCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);

            foreach (var request in check.Requests)
            {
                // A request passes when its parent id is the default, when its parent is still in
                // the schedule, or when the parent is itself among the requests. For example, if
                // B's parent is A and A is in the same batch, B passes even though A is not in the
                // schedule.
                if (request.ParentId == default ||
                    projectCostSchedule.ItemsById.Values.Any(i => i.Id == request.ParentId) ||
                    check.Requests.Any(r => r.Id == request.ParentId)) continue;

                check.CheckResults.Add($@"Failed to reinsert line {request.LineNumber}. The item that this line was linked to no longer exists.");
            }
        }
    }
}
