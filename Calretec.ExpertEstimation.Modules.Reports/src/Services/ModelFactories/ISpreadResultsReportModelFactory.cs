/*
 * Creates the spread results report model from its options view model and a caller-supplied
 * isSpreadOutOfDate flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISpreadResultsReportModelFactory
    {
        SpreadResultsReportModel Create(SpreadResultsReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate);
    }
}
