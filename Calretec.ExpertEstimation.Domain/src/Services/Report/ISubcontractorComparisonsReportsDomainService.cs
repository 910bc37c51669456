/*
 * Declares one subcontractor comparisons report query that takes a project id and a request and
 * returns the report response.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using System;

    public interface ISubcontractorComparisonsReportsDomainService
    {
        GetSubcontractorComparisonsReportResponse GetSubcontractorComparisonsReport(Guid projectId, GetSubcontractorComparisonsReportRequest request);
    }
}
