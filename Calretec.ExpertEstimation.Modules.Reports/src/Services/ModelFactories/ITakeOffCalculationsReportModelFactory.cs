/*
 * Creates the take-off calculations report model from the take-off calculations options view
 * model, with no DTO or flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ITakeOffCalculationsReportModelFactory
    {
        TakeOffCalculationsReportModel Create(TakeOffCalculationsReportOptionsViewModel optionsViewModel);
    }
}
