/*
 * Reacts to a quotation comparison being renamed by queuing two messages on the unit of work. The
 * first names the comparison by its id and new name. The second carries only the project id.
 * Handle calls the helpers in that order, so the entity-scoped message is always queued first.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.ChangesName
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonNameChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationComparisonNameChanged fact)
        {
            QueueEntityScopedMessage(fact);
            QueueMessage(fact);
        }

        private void QueueEntityScopedMessage(QuotationComparisonNameChanged fact)
        {
            var message = new QuotationComparisonNameChangedEntityMessage(fact.ProjectId, fact.QuotationComparison.Id, fact.QuotationComparison.Name);
            UnitOfWork.QueueMessage(message);
        }

        private void QueueMessage(QuotationComparisonNameChanged fact)
        {
            // Names no comparison; receivers learn only which project changed.
            var message = new QuotationComparisonNameChangedMessage(fact.ProjectId);
            UnitOfWork.QueueMessage(message);
        }
    }
}
