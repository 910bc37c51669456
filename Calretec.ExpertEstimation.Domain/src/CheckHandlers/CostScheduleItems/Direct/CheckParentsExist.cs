/*
 * Validates a batch of reinsert requests for a direct cost schedule by confirming that each line's
 * parent still exists, either in the project's schedule or within the same batch. Every line whose
 * parent is found in neither adds a message naming its line number to the check's results.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class CheckParentsExist : CheckHandlerBase, ICarryOutChecks<CanDirectItemsBeReInsertedCheck>
    {
        #region Privates

        readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        #endregion

        #region Constructor

        public CheckParentsExist(IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        #endregion

        #region CarryOutChecks

        public void Check(CanDirectItemsBeReInsertedCheck check)
        {
            DirectCostSchedule schedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            foreach (DirectCostScheduleItemReInsertModel request in check.Requests)
            {
                // An empty parent id means there is no parent, so the line passes. A parent that
                // is also in the batch passes too, whatever the order of the requests.
                if (request.ParentId == Guid.Empty ||
                    schedule.ItemsById.ContainsKey(request.ParentId) ||
                    check.Requests.Any(r => r.Id == request.ParentId))
                {
                    continue;
                }

                check.CheckResults.Add($"Failed to reinsert line {request.LineNumber}. The item that this line was linked to no longer exists.");
            }
        }

        #endregion
    }
}
