/*
 * Declares one cash flow results report query that takes its request wrapped in RequestBase and
 * returns the matching response type.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    public interface ICashFlowReportsDomainService
    {
        GetCashFlowResultsReportResponse GetCashFlowResultsReportDto(RequestBase<GetCashFlowResultsReportRequest> request);
    }
}
