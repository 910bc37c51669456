/*
 * Builds the calculations part of the project properties dto from the project's margin settings
 * and calculation flags, with the given margins turned into dtos by
 * ProjectPropertiesMarginDto.Create.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties
{
    public class ProjectPropertiesCalculationsDtoDomainService : DomainService, IProjectPropertiesCalculationsDtoDomainService
    {
        public ProjectPropertiesCalculationsDto ToDto(Project project, IProjectMargin[] projectMargins)
        {
            var projectMarginDtos = ProjectPropertiesMarginDto.Create(projectMargins);
            // The arguments are positional: the two margin-settings flags, then the resource-units
            // and unfinished-totals flags, then the margin dtos.
            return new ProjectPropertiesCalculationsDto(project.MarginSettings.IncludeProvisionalSumsInContractValueMargin, project.MarginSettings.CalculateContractValueMarginsAsOne,
                                                        project.CalculateResourceUnitsPerUnit, project.CalculateUnfinishedTotals, projectMarginDtos);
        }
    }
}
