/*
 * Relays a change in a quoter's confirmed flag within a quotation comparison to clients as a
 * queued message.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.QuoteGetsConfirmed
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonQuoterConfirmedChanged>, IHandleFacts
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuoterConfirmedChanged fact)
        {
            // Queued for both confirming and unconfirming; the IsConfirmed value tells the two
            // apart.
            UnitOfWork.QueueMessage(new QuotationComparisonQuoteConfirmedChangedMessage(fact.ProjectId,
                fact.QuotationComparisonId,
                fact.QuoterId, fact.IsConfirmed));
        }
    }
}
