/*
 * Creates the metric details report model from the metric details options view model, with no DTO
 * or flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IMetricDetailsReportModelFactory
    {
        MetricDetailsReportModel Create(MetricDetailsReportOptionsViewModel optionsViewModel);
    }
}
