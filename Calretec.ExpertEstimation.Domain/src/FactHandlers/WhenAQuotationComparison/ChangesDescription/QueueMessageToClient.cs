/*
 * Turns each description-change fact into one client message, built from the fact's project id and
 * the changed comparison and queued on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.ChangesDescription
{
    public class QueueMessageToClient : EventHandlerBase,
        IHandle<QuotationComparisonDescriptionChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonDescriptionChanged fact)
        {
            // The description is read from the comparison object on the fact, so it reflects that
            // object's state when the fact is handled.
            var message = new QuotationComparisonDescriptionChangedMessage(fact.ProjectId,
                fact.QuotationComparison.Id,
                fact.QuotationComparison.Description);
            UnitOfWork.QueueMessage(message);
        }
    }
}
