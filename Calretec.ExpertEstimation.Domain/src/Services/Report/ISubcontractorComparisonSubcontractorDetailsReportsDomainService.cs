/*
 * Declares one subcontractor details report query with no request object. It takes only a project
 * id, formatting settings and a flag for showing parent rows.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using System;

    public interface ISubcontractorComparisonSubcontractorDetailsReportsDomainService
    {
        GetSubcontractorComparisonSubcontractorDetailsReportResponse GetSubcontractorComparisonSubcontractorDetailsReport(Guid projectId, FormattingDto formattingSettings, bool showParentRows);
    }
}
