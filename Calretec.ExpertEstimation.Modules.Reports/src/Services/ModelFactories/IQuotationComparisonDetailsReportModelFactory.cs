using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IQuotationComparisonDetailsReportModelFactory
    {
        /// <summary>
        /// Builds the quotation comparison details model from the server's answer and the options.
        /// </summary>
        QuotationComparisonsDetailsReportModel BuildModel(QuotationComparisonsDetailsReportDto reportDto, QuotationComparisonDetailsReportOptionsViewModel optionsViewModel);
    }
}
