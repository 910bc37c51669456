/*
 * When a resource template calendar has been calculated, this queues an update message on the
 * shared unit of work, and the message carries only the fact's project id.
 */
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResourceTemplateCalendars.GetCalculated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceTemplateCalendarCalculated>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }

        public void Handle(ResourceTemplateCalendarCalculated fact)
        {
            // The message is queued, not sent directly. No other data from the fact is put into
            // it.
            UnitOfWork.QueueMessage(new ResourceTemplateCalendarUpdatedMessage(fact.ProjectId));
        }
    }
}
