/*
 * Reacts to an EstimatedCostsResultsCalculated fact by asking the quotation comparison resource
 * quantity check service to examine the fact's project. The handler only forwards the project id,
 * and whatever the check finds or changes is decided inside that service.
 */
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEstimatedCosts.GetCalculated
{
    public class CheckResourceUsagesMatchQuantitiesUsedInQuotationComparisons
        : EventHandlerBase, IHandle<EstimatedCostsResultsCalculated>
    {
        private readonly IQuotationComparisonResourceQuantityCheckDomainService _quotationComparisonResourceQuantityCheckDomainService;

        public CheckResourceUsagesMatchQuantitiesUsedInQuotationComparisons(
            IUnitOfWork unitOfWork, 
            IQuotationComparisonResourceQuantityCheckDomainService quotationComparisonResourceQuantityCheckDomainService)
            : base(unitOfWork)
        {
            _quotationComparisonResourceQuantityCheckDomainService = quotationComparisonResourceQuantityCheckDomainService;
        }

        public void Handle(EstimatedCostsResultsCalculated fact)
        {
            // Nothing from the check is read back here; only the project id taken from the fact is
            // passed on.
            _quotationComparisonResourceQuantityCheckDomainService.CheckProjectComparisonsForMismatchedResourceQuantities(fact.ProjectId);
        }
    }
}
