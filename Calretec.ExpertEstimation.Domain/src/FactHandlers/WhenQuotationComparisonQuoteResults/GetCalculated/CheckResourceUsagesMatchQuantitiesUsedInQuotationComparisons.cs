/*
 * When quotation comparison quote results are calculated, asks the quantity check service to look
 * through the project's quotation comparisons for resource quantities that do not match.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonQuoteResults.GetCalculated
{
    public class CheckResourceUsagesMatchQuantitiesUsedInQuotationComparisons : EventHandlerBase, IHandle<QuotationComparisonQuoteResultsCalculated>
    {
        private readonly IQuotationComparisonResourceQuantityCheckDomainService _quotationComparisonResourceQuantityCheckDomainService;

        public CheckResourceUsagesMatchQuantitiesUsedInQuotationComparisons(IUnitOfWork unitOfWork, IQuotationComparisonResourceQuantityCheckDomainService quotationComparisonResourceQuantityCheckDomainService) : base(unitOfWork)
        {
            _quotationComparisonResourceQuantityCheckDomainService = quotationComparisonResourceQuantityCheckDomainService;
        }

        public void Handle(QuotationComparisonQuoteResultsCalculated fact)
        {
            // Only the project id is passed, so the check runs over every comparison in the
            // project rather than just the ones listed in the fact's Results.
            _quotationComparisonResourceQuantityCheckDomainService.CheckProjectComparisonsForMismatchedResourceQuantities(fact.ProjectId);
        }
    }
}
