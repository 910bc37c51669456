/*
 * Reacts to a base resource's tax impost changing by passing the fact's project and resource to
 * the inherited quote-line update for quotation comparison original values.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesTaxImpost
{
    public class UpdateQuotationComparisonOriginalValuesQuoteLine
        : UpdateQuotationComparisonOriginalValuesQuoteLineBase,
            IHandle<BaseResourceTaxImpostChanged>,
            IHandleFacts
    {
        /// <summary>
        /// Keeps no state of its own and hands both dependencies to the base class.
        /// </summary>
        public UpdateQuotationComparisonOriginalValuesQuoteLine(IUnitOfWork unitOfWork, IQuotationComparisonControllerService quotationComparisonControllerService) : base(unitOfWork, quotationComparisonControllerService)
        {
        }

        public void Handle(BaseResourceTaxImpostChanged fact)
        {
            // Only the project id and base resource are taken from the fact.
            UpdateQuoteLine(fact.ProjectId, fact.BaseResource);
        }
    }
}
