/*
 * Wraps a project's terms and conditions in a ProjectPropertiesTermsAndConditionsDto, with no
 * other transformation.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties;

public class ProjectPropertiesTermsAndConditionsDtoDomainService : DomainService, IProjectPropertiesTermsAndConditionsDtoDomainService
{
    public ProjectPropertiesTermsAndConditionsDto ToDto(Project project)
    {
        var result = new ProjectPropertiesTermsAndConditionsDto(project.TermsAndConditions);

        return result;
    }
}
