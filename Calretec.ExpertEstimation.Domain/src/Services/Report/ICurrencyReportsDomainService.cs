/*
 * Contract for two currency reports. Each call takes its own request type inside a RequestBase
 * wrapper and returns its own response type.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Dtos;
    using Calretec.ExpertEstimation.Dtos;

    /// <summary>
    /// Builds the currency summary and currency analysis reports.
    /// </summary>
    public interface ICurrencyReportsDomainService
    {
        /// <summary>
        /// Nothing in the contract ties this call to the analysis report, so either can be called
        /// alone.
        /// </summary>
        GetCurrencySummaryReportResponse GetCurrencySummaryReport(RequestBase<GetCurrencySummaryReportRequest> request);

        GetCurrencyAnalysisReportResponse GetCurrencyAnalysisReport(RequestBase<GetCurrencyAnalysisReportRequest> request);
    }
}
