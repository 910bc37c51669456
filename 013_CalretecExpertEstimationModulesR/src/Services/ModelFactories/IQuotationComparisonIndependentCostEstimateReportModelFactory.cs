using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IQuotationComparisonIndependentCostEstimateReportModelFactory
    {
        /// <summary>
        /// Builds the quotation comparison independent cost estimate model from the server's answer and the options.
        /// </summary>
        QuotationComparisonIndependentCostEstimateReportModel BuildModel(QuotationComparisonsIndependentCostEstimateReportDto reportDto, QuotationComparisonIndependentCostEstimateReportOptionsViewModel optionsViewModel);
    }
}
