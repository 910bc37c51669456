/*
 * Builds the linked-projects dto from the keys of the project's linked projects, pairing each Guid
 * with a null byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesLinkedProjectsDtoDomainService : DomainService, IProjectPropertiesLinkedProjectsDtoDomainService
    {
        public ProjectPropertiesLinkedProjectsDto ToDto(Project project)
        {            
            // Only the keys are carried over: every value is set to null, so the dto lists which
            // projects are linked but holds no data for them.
            return new ProjectPropertiesLinkedProjectsDto(
                new LinkProjectDetailsDto(
                project.LinkedProjects.Select(k => new KeyValuePair<Guid, byte[]> (k.Key, null)).ToDictionaryWithCapacity(item => item.Key, item => item.Value)));
        }
    }
}
