namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Dtos.Reports.Query;

    /// <summary>
    /// Builds the cash flow results report from a wrapped request.
    /// </summary>
    public interface ICashFlowReportsDomainService
    {
        GetCashFlowResultsReportResponse GetCashFlowResultsReportDto(RequestBase<GetCashFlowResultsReportRequest> request);
    }
}
