/*
 * Copies a project's two workflow read-only flags, for checked and for finished cost estimates,
 * into a ProjectPropertiesWorkflowDto in that positional order.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties;

public class ProjectPropertiesWorkflowDtoDomainService : DomainService, IProjectPropertiesWorkflowDtoDomainService
{
    public ProjectPropertiesWorkflowDto ToDto(Project project)
    {
        var result = new ProjectPropertiesWorkflowDto(
            project.WorkflowOptions.CheckCostEstimatesAreReadOnly,
            project.WorkflowOptions.FinishedCostEstimtaesAreReadOnly);

        return result;
    }
}
