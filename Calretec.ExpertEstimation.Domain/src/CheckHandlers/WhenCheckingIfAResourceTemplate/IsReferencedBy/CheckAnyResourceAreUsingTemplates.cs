/*
 * Sets the check's AreUsed flag to whether any resource in the project's resource schedule
 * reports, through the UsesResourceTemplates extension, that it uses resource templates.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAResourceTemplate.IsReferencedBy
{
    public class CheckAnyResourceAreUsingTemplates
        : CheckHandlerBase
        , ICarryOutChecks<TemplatesAreUsedInResources>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CheckAnyResourceAreUsingTemplates(
            IResourceScheduleRepository resourceScheduleRepository
        )
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(TemplatesAreUsedInResources check)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // Any returns false for an empty schedule and stops at the first resource that uses
            // templates. The flag is overwritten, not combined with an earlier value.
            check.AreUsed = resourceSchedule.ItemsById.Values.Any(resource => resource.UsesResourceTemplates());
        }
    }
}
