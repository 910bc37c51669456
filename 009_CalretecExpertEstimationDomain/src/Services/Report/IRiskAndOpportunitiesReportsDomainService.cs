namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Dtos.Reports.Query;

    /// <summary>
    /// Builds the risk and opportunities report.
    /// </summary>
    public interface IRiskAndOpportunitiesReportsDomainService
    {
        GetRiskAndOpportunitiesReportResponse GetRiskAndOpportunitiesReport(RequestBase<GetRiskAndOpportunitiesReportRequest> request);
    }
}
