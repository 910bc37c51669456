using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons
{
    /// <summary>
    /// Controller for a project's quotation comparisons.
    /// </summary>
    public interface IQuotationComparisonControllerService : IControllerService<IQuotationComparisonDomainModel>
    {
    }
}
