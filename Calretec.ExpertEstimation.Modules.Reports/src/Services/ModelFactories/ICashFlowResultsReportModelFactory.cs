using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CashFlowResults;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CashFlowResults;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICashFlowResultsReportModelFactory
    {
        /// <summary>
        /// Builds the cash flow results model from the server's answer and the options.
        /// </summary>
        CashFlowResultsReportModel BuildModel(CashFlowResultsReportDto reportDto, CashFlowResultsReportOptionsViewModel optionsViewModel);
    }
}
