/*
 * Contract with a single call. The report request arrives inside a RequestBase wrapper and its own
 * response type comes back.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    /// <summary>
    /// Builds the risk and opportunities report.
    /// </summary>
    public interface IRiskAndOpportunitiesReportsDomainService
    {
        GetRiskAndOpportunitiesReportResponse GetRiskAndOpportunitiesReport(RequestBase<GetRiskAndOpportunitiesReportRequest> request);
    }
}
