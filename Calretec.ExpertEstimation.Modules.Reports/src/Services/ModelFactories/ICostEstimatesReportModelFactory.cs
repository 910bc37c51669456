/*
 * Creates a cost estimates report model through two overloads, one for direct and one for overhead
 * options view models, so both report kinds share one model type.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICostEstimatesReportModelFactory
    {
        CostEstimatesReportModel Create(DirectCostEstimatesReportOptionsViewModel optionsViewModel);
        CostEstimatesReportModel Create(OverheadCostEstimatesReportOptionsViewModel optionsViewModel);
    }
}
