/*
 * Queues one client message per removal fact, carrying the project id and the Id of each removed
 * project attachment.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectAttachments.GetRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectAttachmentsRemoved>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectAttachmentsRemoved fact)
        {
            // ToList builds the id list when the message is queued, so the message holds the
            // fact's ids at that moment.
            UnitOfWork.QueueMessage(
                new ProjectAttachmentsRemovedMessage(fact.ProjectId)
                {
                    ProjectAttachmentIds = fact.ProjectAttachments.Select(c => c.Id).ToList()
                });
        }
    }
}
