/*
 * When the quoters of a quotation comparison are updated, queues one message to clients naming the
 * project and that comparison's id.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.QuotersGetUpdated
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonQuotersUpdated>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonQuotersUpdated fact)
        {
            // Only ids are sent, so receivers must read the updated quoters themselves.
            var message = new QuotationComparisonQuotersUpdatedMessage(fact.ProjectId, fact.QuotationComparisonId);
            UnitOfWork.QueueMessage(message);
        }
    }
}
