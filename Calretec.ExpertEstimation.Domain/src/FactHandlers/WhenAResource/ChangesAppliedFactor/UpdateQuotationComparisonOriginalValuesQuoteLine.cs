/*
 * Handles a change to a base resource's applied factor by passing the fact's project id and base
 * resource to the inherited UpdateQuoteLine method.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesAppliedFactor
{
    public class
        UpdateQuotationComparisonOriginalValuesQuoteLine : UpdateQuotationComparisonOriginalValuesQuoteLineBase,
            IHandle<BaseResourceAppliedFactorChanged>
    {
        /// <summary>
        /// Both dependencies go unchanged to the base constructor, and this class keeps no state of
        /// its own.
        /// </summary>
        public UpdateQuotationComparisonOriginalValuesQuoteLine(
            IUnitOfWork unitOfWork, IQuotationComparisonControllerService quotationComparisonControllerService) : base(
            unitOfWork, quotationComparisonControllerService)
        {
        }

        /// <summary>
        /// The handler only forwards fact data and adds no checks or logic of its own.
        /// </summary>
        public void Handle(BaseResourceAppliedFactorChanged fact)
        {
            UpdateQuoteLine(fact.ProjectId, fact.BaseResource);
        }
    }
}
