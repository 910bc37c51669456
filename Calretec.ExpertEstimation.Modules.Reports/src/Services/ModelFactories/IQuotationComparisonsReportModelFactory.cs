using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisons;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IQuotationComparisonsReportModelFactory
    {
        /// <summary>
        /// Builds the quotation comparisons model from the server's answer and the options.
        /// </summary>
        QuotationComparisonsReportModel BuildModel(QuotationComparisonsReportDto reportDto, QuotationComparisonsReportOptionsViewModel optionsViewModel);
    }
}
