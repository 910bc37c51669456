/*
 * Passes a quotation resource update to
 * IQuotationComparisonQuoterUpdateDomainService.UpdateSelectedQuotersResource. Both the new and
 * the previous resource sequences are made into arrays first. The original quote lines keyed by
 * resource id are passed through unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonResources.GetsUpdated
{
    public class UpdateTheirQuotedStatus : EventHandlerBase, IHandle<QuotationResourceUpdated>
    {
        private readonly IQuotationComparisonQuoterUpdateDomainService _updateService;

        public UpdateTheirQuotedStatus(IUnitOfWork unitOfWork,
            IQuotationComparisonQuoterUpdateDomainService updateService) : base(unitOfWork)
        {
            _updateService = updateService;
        }

        public void Handle(QuotationResourceUpdated fact)
        {
            _updateService.UpdateSelectedQuotersResource(
                fact.ProjectId,
                fact.QuotationComparisonId,
                fact.NewResources.ToArray(),
                fact.PreviousResources.ToArray(),
                fact.OriginalQuoteLinesByResourceId);
        }
    }
}
