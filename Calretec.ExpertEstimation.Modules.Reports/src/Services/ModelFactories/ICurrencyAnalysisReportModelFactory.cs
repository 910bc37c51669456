using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICurrencyAnalysisReportModelFactory
    {
        /// <summary>
        /// Builds the currency analysis model from the server's answer and the options.
        /// </summary>
        CurrencyAnalysisReportModel BuildModel(CurrencyAnalysisReportDto reportDto, CurrencyAnalysisReportOptionsViewModel optionsViewModel);
    }
}
