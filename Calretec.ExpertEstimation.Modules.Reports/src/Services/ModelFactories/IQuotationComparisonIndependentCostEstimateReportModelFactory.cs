using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    /// <summary>
    /// Builds the quotation comparison independent cost estimate model from the server's answer and the options.
    /// </summary>
    public interface IQuotationComparisonIndependentCostEstimateReportModelFactory
        : IReportModelFactory<QuotationComparisonIndependentCostEstimateReportModel, QuotationComparisonsIndependentCostEstimateReportDto, QuotationComparisonIndependentCostEstimateReportOptionsViewModel>
    {
    }
}
