/*
 * Queues one client message holding the project id, the comparison id and the comparison's current
 * description. No calculation is scheduled.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.ChangesDescription
{
    /// <summary>
    /// Sends the comparison id and its new description to clients. Nothing is recalculated.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonDescriptionChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonDescriptionChanged fact)
        {
            // The id and description are both read from the comparison object on the fact, so the
            // message carries the description as it stands when the fact is handled.
            var message = new QuotationComparisonDescriptionChangeMessage(fact.ProjectId, fact.QuotationComparison.Id, fact.QuotationComparison.Description);
            UnitOfWork.QueueMessage(message);
        }
    }
}
