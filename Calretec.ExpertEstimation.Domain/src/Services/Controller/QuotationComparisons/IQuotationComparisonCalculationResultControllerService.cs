using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons
{
    /// <summary>
    /// Controller for the calculated results of a project's quotation comparisons.
    /// </summary>
    public interface IQuotationComparisonCalculationResultControllerService : IResultControllerService<IQuotationComparisonCalculationResultDomainModel>
    {
    }
}
