namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricSummary
{
    /// <summary>
    /// The display models for the metrics.
    /// </summary>
    public class MetricSummaryReportDisplayOptionsModel : MetricReportDisplayOptionsModelBase
    {
    }
}
