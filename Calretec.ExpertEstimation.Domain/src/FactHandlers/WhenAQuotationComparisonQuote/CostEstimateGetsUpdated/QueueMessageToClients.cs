/*
 * Tells clients that a quoter's independent cost estimate changed by queuing one message per fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.CostEstimateGetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<IndependentCostEstimateUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(IndependentCostEstimateUpdated fact)
        {
            // No estimate figures are sent, only the project id and the quoter id.
            UnitOfWork.QueueMessage(new QuotationComparisonQuoterCostEstimateUpdatedMessage(fact.ProjectId, fact.QuoterId));
        }
    }
}
