/*
 * Declares mapping a project's margin results onto the margin results DTO used by the project
 * summary report.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public interface IMarginResultsDtoDomainService
    {
        ProjectSummaryReportMarginResultsDto ToProjectSummaryReportDto(IProjectMarginResults results);
    }
}
