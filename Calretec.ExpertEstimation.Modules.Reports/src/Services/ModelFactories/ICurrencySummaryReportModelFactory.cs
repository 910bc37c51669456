/*
 * Creates the currency summary report model from the currency summary options view model, with no
 * DTO or flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICurrencySummaryReportModelFactory
    {
        CurrencySummaryReportModel Create(CurrencySummaryReportOptionsViewModel optionsViewModel);
    }
}
