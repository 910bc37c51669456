/*
 * Builds a ProjectPropertiesTaxInformationDto from a project's provisional-sum tax-inclusion flag,
 * sales tax rate and sales tax name, passed positionally in that order.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties;

public class ProjectPropertiesTaxInformationDtoDomainService : DomainService, IProjectPropertiesTaxInformationDtoDomainService
{
    public ProjectPropertiesTaxInformationDto ToDto(Project project)
    {
        var result = new ProjectPropertiesTaxInformationDto(
            project.ProvisionalSumValuesAreInclusiveOfTax,
            project.SalesTaxRate,
            project.SalesTaxName);

        return result;
    }
}
