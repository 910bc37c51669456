/*
 * Turns each name-change fact on a quotation comparison into one client message, queued on the
 * unit of work through a private helper.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.ChangesName
{
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuotationComparisonNameChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonNameChanged fact)
        {
            QueueMessage(fact);
        }

        private void QueueMessage(QuotationComparisonNameChanged fact)
        {
            // The arguments go in as project id, then name, then comparison id. The description
            // message takes the id before the text instead, so keep this order if the constructor
            // changes.
            var message = new QuotationComparisonNameChangedMessage(fact.ProjectId,
                fact.QuotationComparison.Name,
                fact.QuotationComparison.Id);
            UnitOfWork.QueueMessage(message);
        }
    }
}
