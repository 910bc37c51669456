/*
 * Declares mapping a project aggregate to the DTO that carries its escalation properties.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public interface IProjectPropertiesEscalationDtoDomainService
    {
        ProjectPropertiesEscalationDto ToDto(Project project);
    }
}
