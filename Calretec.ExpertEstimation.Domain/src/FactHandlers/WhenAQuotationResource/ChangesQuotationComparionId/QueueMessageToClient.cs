/*
 * Handles a change of a quotation resource's comparison id by queueing one client message on the
 * unit of work. The message carries the project id, the resource id and the resource's new
 * QuoteComparisonId.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationResource.ChangesQuotationComparionId
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationResourceComparisonIdChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourceComparisonIdChanged fact)
        {
            var message = new QuotationComparisonResourceComparisonIdChangedMessage(
                fact.ProjectId,
                fact.QuotationResource.Id,
                fact.QuotationResource.QuoteComparisonId);

            UnitOfWork.QueueMessage(message);
        }
    }
}
