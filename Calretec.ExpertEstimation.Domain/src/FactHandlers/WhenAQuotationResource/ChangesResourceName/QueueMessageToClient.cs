/*
 * Handles a change of a quotation resource's resource by queueing one client message. The message
 * carries the project, the comparison, the quotation resource id and the resource's current
 * ResourceName, all read from the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationResource.ChangesResourceName
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationResourceResourceChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourceResourceChanged fact)
        {
            var message = new QuotationComparisonResourceChangeMessage(
                fact.ProjectId,
                fact.QuotationResource.QuoteComparisonId,
                fact.QuotationResource.Id,
                fact.QuotationResource.ResourceName);

            UnitOfWork.QueueMessage(message);
        }
    }
}
