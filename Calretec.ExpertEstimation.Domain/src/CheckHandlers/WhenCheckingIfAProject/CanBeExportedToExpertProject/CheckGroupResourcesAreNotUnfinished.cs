/*
 * Blocks export to the expert project while any group resource in the project's resource schedule
 * is still Unfinished. It does not depend on a code set, so it always loads the schedule and runs.
 * One message is added however many resources match.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    /// <summary>
    /// Ensures that all group resources are finished or checked.
    /// </summary>
    public class CheckGroupResourcesAreNotUnfinished : CheckHandlerBase,
        ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckGroupResourcesAreNotUnfinished(IResourceScheduleRepository resourceScheduleRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        /// <summary>
        /// Ensures that all group resources are finished.
        /// </summary>
        public void Check(CanExportToExpertProjectCheck check)
        {
            var resources = _resourceScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values;
            // Only resources whose type is Group and whose state is Unfinished count. Other
            // resource types are ignored whatever their state, and a group resource in any other
            // state passes.
            var unfinishedGroupResources = resources.Where(r =>
                r.ResourceType == ResourceType.Group && r.State == ResourceState.Unfinished);

            if (unfinishedGroupResources.Any())
            {
                check.Messages.Add("All Group Resources must be either Finished or Checked.");
            }
        }
    }
}
