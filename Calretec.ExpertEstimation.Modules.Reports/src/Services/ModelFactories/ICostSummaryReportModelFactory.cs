/*
 * Creates a cost summary report model through two overloads, one for direct and one for overhead
 * summary options, so both produce the same model type.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.DirectCostSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.OverheadCostSummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICostSummaryReportModelFactory
    {
        CostSummaryReportModel Create(DirectCostSummaryReportOptionsViewModel optionsViewModel);
        CostSummaryReportModel Create(OverheadCostSummaryReportOptionsViewModel optionsViewModel);
    }
}
