/*
 * Finds direct cost schedule items that carry a provisional sum while their quantity is null or
 * zero. It stores them on the check as item id mapped to line number. Only the schedule for the
 * check's project id is read.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class CheckForZeroQuantityProvisionalSumCalculation : CheckHandlerBase,
        ICarryOutChecks<ZeroQuantityProvisionalSumItemCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public CheckForZeroQuantityProvisionalSumCalculation(IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(ZeroQuantityProvisionalSumItemCheck check)
        {
            var projectCostScheduleItems = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values;

            check.ZeroQuantityProvisionalSumItemIds = projectCostScheduleItems.Where(i =>
            {
                // Both conditions are needed, so neither a zero-quantity item with no provisional
                // sum nor an item with quantity 2 and a provisional sum is reported.
                return i.Quantity.IsNullOrZero() && i.ProvisionalSum.HasValue;
            }).ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);
        }
    }
}
