using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IQuotationComparisonQuoteDetailsReportModelFactory
    {
        /// <summary>
        /// Builds the quotation comparison quote details model from the server's answer and the options.
        /// </summary>
        QuotationComparisonsQuoteDetailsReportModel BuildModel(QuotationComparisonsQuoteDetailsReportDto reportDto, QuotationComparisonQuoteDetailsReportOptionsViewModel optionsViewModel);
    }
}
