/*
 * Queues one client message for a batch of newly created quotation resources. Each resource is
 * turned into a QuotationComparisonResourceDto, and the message also carries the project and
 * quotation ids. No message is queued for an empty batch.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationResources;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationResource.GetCreated
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationResourcesCreated>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(QuotationResourcesCreated fact)
        {
            // When None reports that the fact carries no resources, the handler returns early and
            // nothing is sent to clients.
            if (fact.QuotationResources.None()) return;

            var messageContent = new QuotationComparisonResourcesCreatedMessage(
                fact.ProjectId,
                fact.QuotationId,
                fact.QuotationResources.Select(i => new QuotationComparisonResourceDto(i)).ToArray());

            UnitOfWork.QueueMessage(messageContent);
        }
    }
}
