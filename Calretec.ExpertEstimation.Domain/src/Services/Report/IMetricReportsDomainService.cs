/*
 * Contract for two metric reports. Each takes its own request type wrapped in RequestBase and
 * returns its own response type.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    /// <summary>
    /// Builds the metric summary and metric details reports.
    /// </summary>
    public interface IMetricReportsDomainService
    {
        GetMetricSummaryReportResponse GetMetricSummaryReport(RequestBase<GetMetricSummaryReportRequest> request);

        /// <summary>
        /// The contract does not require the summary report to be fetched before this one.
        /// </summary>
        GetMetricDetailsReportResponse GetMetricDetailsReport(RequestBase<GetMetricDetailsReportRequest> request);
    }
}
