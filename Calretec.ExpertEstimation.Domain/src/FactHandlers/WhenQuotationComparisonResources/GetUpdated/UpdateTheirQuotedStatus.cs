/*
 * Hands each QuotationResourceUpdated fact straight to the quoter update domain service. The
 * service receives the project and comparison ids, the new and previous resources, and the
 * original quote lines keyed by resource id. Nothing is kept or queued here, so any change to the
 * selected quoter's resources happens inside that service.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenQuotationComparisonResources.GetUpdated
{
    /// <summary>
    /// Updates the selected quoter's resources when quotation resources change
    /// </summary>
    public class UpdateTheirQuotedStatus : EventHandlerBase,
        IHandle<QuotationResourceUpdated>
    {
        private readonly IQuotationComparisonQuoterUpdateDomainService _updateService;

        public UpdateTheirQuotedStatus(IUnitOfWork unitOfWork, IQuotationComparisonQuoterUpdateDomainService updateService) : base(unitOfWork)
        {
            _updateService = updateService;
        }

        public void Handle(QuotationResourceUpdated fact)
        {
            _updateService.UpdateSelectedQuotersResource(
                fact.ProjectId,
                fact.QuotationComparisonId,
                fact.NewResources,
                fact.PreviousResources,
                fact.OriginalQuoteLinesByResourceId);
        }
    }
}
