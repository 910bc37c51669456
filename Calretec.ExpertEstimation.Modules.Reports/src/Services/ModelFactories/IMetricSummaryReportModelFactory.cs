/*
 * Creates the metric summary report model from the metric summary options view model, with no DTO
 * or flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IMetricSummaryReportModelFactory
    {
        MetricSummaryReportModel Create(MetricSummaryReportOptionsViewModel optionsViewModel);
    }
}
