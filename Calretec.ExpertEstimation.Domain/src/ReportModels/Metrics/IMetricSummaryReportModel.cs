namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    /// <summary>
    /// A metric row of the metric summary report.
    /// </summary>
    public interface IMetricSummaryReportModel : IMetricReportModelBase
    {
    }
}
