/*
 * Handles a change to a base resource's base rate by passing the fact's project id and base
 * resource on to the inherited UpdateQuoteLine method.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseRate
{
    public class UpdateQuotationComparisonOriginalValuesQuoteLine : UpdateQuotationComparisonOriginalValuesQuoteLineBase,
        IHandle<BaseResourceBaseRateUpdated>
    {
        /// <summary>
        /// The unit of work and the comparison controller service go unchanged to the base
        /// constructor, and no fields are held here.
        /// </summary>
        public UpdateQuotationComparisonOriginalValuesQuoteLine(
            IUnitOfWork unitOfWork, IQuotationComparisonControllerService quotationComparisonControllerService) : base(
            unitOfWork, quotationComparisonControllerService)
        {
        }

        /// <summary>
        /// The handler only forwards fact data; any filtering or saving must happen in
        /// UpdateQuoteLine.
        /// </summary>
        public void Handle(BaseResourceBaseRateUpdated fact)
        {
            UpdateQuoteLine(fact.ProjectId, fact.BaseResource);
        }
    }
}
