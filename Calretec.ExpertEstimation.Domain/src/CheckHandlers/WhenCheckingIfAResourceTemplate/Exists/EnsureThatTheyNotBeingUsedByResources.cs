/*
 * Scans the project's resource schedule for resources whose template id is one of the check's
 * templates. For each one, it records a "Resource : name" result and that template id on the
 * check. Entries accumulate per resource, so a template used by three resources adds three entries
 * to each list.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAResourceTemplate.Exists
{
    public class EnsureThatTheyNotBeingUsedByResources
        : CheckHandlerBase
        , ICarryOutChecks<AreBeingReferencedChecked>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public EnsureThatTheyNotBeingUsedByResources(
            IResourceScheduleRepository resourceScheduleRepository
        )
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(AreBeingReferencedChecked check)
        {
            var resources = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // GetResourcesOfType<BaseResource> limits the scan to resources of that type.
            foreach (var resource in resources.GetResourcesOfType<BaseResource>().Where(r => check.Templates.Contains(r.ResourceTemplateId.GetValueOrDefault())))
            {
                check.CheckResults.Add("Resource : {0}".FormatWith(resource.Name));
                // The id is taken from the matched resource, so the recorded value is the one that
                // actually matched.
                check.TemplateBeingReferenced.Add(resource.ResourceTemplateId.GetValueOrDefault());
            }
        }
    }
}
