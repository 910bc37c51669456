using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates
{
    /// <summary>
    /// Read-only view of the options the cost estimates model and Excel export consume (direct
    /// and overhead).
    /// </summary>
    public interface IDirectCostEstimatesReportOptionsViewModel
    {
        GroupItemSelectionModel UnitsToDisplay { get; }
        CostEstimatesReportDisplayOptionsModel ReportOptionsModel { get; }
        ReportOptionsModel GeneralReportingOptions { get; }
        /// <summary>
        /// Units whose summaries are listed, separate from the units shown in the body.
        /// </summary>
        GroupItemSelectionModel UnitsToSummarise { get; }
        GroupItemSelectionModel UserDefinedColumnsToDisplay { get; }
        /// <summary>
        /// Rounding applied to values as they are displayed.
        /// </summary>
        DisplayRoundings DisplayRoundings { get; }
    }
}
