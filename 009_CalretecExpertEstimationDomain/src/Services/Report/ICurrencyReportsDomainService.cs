namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos.Reports.Query;
    using Dtos;

    /// <summary>
    /// Builds the currency summary and currency analysis reports.
    /// </summary>
    public interface ICurrencyReportsDomainService
    {
        GetCurrencySummaryReportResponse GetCurrencySummaryReport(RequestBase<GetCurrencySummaryReportRequest> request);

        GetCurrencyAnalysisReportResponse GetCurrencyAnalysisReport(RequestBase<GetCurrencyAnalysisReportRequest> request);
    }
}
