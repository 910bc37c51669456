/*
 * Declares one subcontractor comparison details report query that takes the project id apart from
 * the request object.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using System;

    public interface ISubcontractorComparisonDetailsReportDomainService
    {
        GetSubcontractorComparisonDetailsReportResponse GetSubcontractorComparisonDetailsReport(Guid projectId, GetSubcontractorComparisonDetailsReportRequest request);
    }
}
