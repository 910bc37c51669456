/*
 * Decides whether a subcontractor comparison can be reinserted by confirming that every comparison
 * item still refers to an existing direct cost schedule item and an existing resource. It can only
 * clear CanReinsert, so when every reference resolves, the flag keeps whatever value the caller
 * gave it.
 */
using Calretec.ExpertEstimation.Domain.Checks.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfASubcontractorComparison.CanBeReinserted
{
    public class EnsureAllDependenciesExist
        : CheckHandlerBase
        , ICarryOutChecks<CanBeReinsertedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public EnsureAllDependenciesExist(
            IDirectCostScheduleRepository directCostScheduleRepository
            , IResourceScheduleRepository resourceScheduleRepository
        )
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(CanBeReinsertedCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            foreach (var item in check.Comparison.Items)
            {
                // Either missing id alone is enough. Because || short-circuits, the resource
                // lookup is skipped once the cost item is found missing.
                if (!directCostSchedule.ItemsById.ContainsKey(item.CostScheduleItemId) ||
                    !resourceSchedule.ItemsById.ContainsKey(item.ResourceId))
                {
                    check.CanReinsert = false;

                    // One missing reference settles the result, so the remaining items are not
                    // examined.
                    break;
                }
            }
        }
    }
}
