/*
 * Answers a check on one project by loading its resource schedule for reading and keeping only
 * resources that implement the updatable group resource interface. It then writes the ids of those
 * in the Unfinished state back onto the check, which is where callers read the result once Check
 * returns.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreUnfinished
{
    public class CheckForUnfinishedGroupResourcesBeforeSpreadCalculation :
        CheckHandlerBase,
        ICarryOutChecks<UnfinishedGroupResourcesForSpreadCalculationCheck>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CheckForUnfinishedGroupResourcesBeforeSpreadCalculation(
            IResourceScheduleRepository resourceScheduleRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(UnfinishedGroupResourcesForSpreadCalculationCheck check)
        {
            var resources =
                _resourceScheduleRepository.GetForRead(check.ProjectId).GetResourcesOfType<IUpdatableGroupResource>();

            // When no group resource is unfinished, this assigns an empty array rather than null.
            check.UnfinishedGroupResourceIds = resources
                .Where(r => r.State == ResourceState.Unfinished).Select(r => r.Id).ToArray();
        }
    }
}
