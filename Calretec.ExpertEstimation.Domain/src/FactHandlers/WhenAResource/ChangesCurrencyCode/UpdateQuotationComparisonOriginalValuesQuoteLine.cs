/*
 * Handles a change to a base resource's currency code by passing the fact's project id and
 * resource on to the inherited UpdateQuoteLine method.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesCurrencyCode
{
    public class
        UpdateQuotationComparisonOriginalValuesQuoteLine : UpdateQuotationComparisonOriginalValuesQuoteLineBase,
            IHandle<BaseResourceCurrencyCodeChanged>
    {
        /// <summary>
        /// The dependencies go unchanged to the base constructor, and this class stores nothing
        /// itself.
        /// </summary>
        public UpdateQuotationComparisonOriginalValuesQuoteLine(
            IUnitOfWork unitOfWork, IQuotationComparisonControllerService quotationComparisonControllerService) : base(
            unitOfWork, quotationComparisonControllerService)
        {
        }

        public void Handle(BaseResourceCurrencyCodeChanged fact)
        {
            // This fact exposes the changed resource as Resource rather than BaseResource, so that
            // property is the one forwarded.
            UpdateQuoteLine(fact.ProjectId, fact.Resource);
        }
    }
}
