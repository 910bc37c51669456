/*
 * Builds the resources part of the project properties dto. Most values come straight from the
 * project. One flag comes from the project's policies, which are read through the injected
 * repository on every call.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesResourcesDtoDomainService : DomainService, IProjectPropertiesResourcesDtoDomainService
    {
        /// <summary>
        /// Set once in the constructor; each ToDto call reads the project's policies through it.
        /// </summary>
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;
        public ProjectPropertiesResourcesDtoDomainService(IProjectPoliciesRepository projectPoliciesRepository)
        {
            _projectPoliciesRepository = projectPoliciesRepository;
        }

        public ProjectPropertiesResourcesDto ToDto(Project project)
        {
            var policies = _projectPoliciesRepository.GetForRead(project.Id, false);

            // The second value is true only when the project has a policy with this calvetro
            // definition id; matching is on the Guid alone.
            return new ProjectPropertiesResourcesDto(
                project.SpreadCalculatorSettings.CalculateResourceSellRateType,
                policies.Policies.Any(policy => policy.PolicyDefinitionId == new Guid("F29CAFAC-6154-47EC-B5E7-0696094E6DC6")),
                project.OtherResourceTypeTitle,
                project.EnforceUppercaseResourceNames,
                project.ProjectUserColumns.ResourceUserColumns.Select(ruc => new ResourceUserColumnDto(ruc)).ToList(),
                project.ResourceLastModifiedAgeLimit.ToDictionaryWithCapacity(i => i.Key, i => i.Value)
            );
        }
    }
}
