/*
 * Handles ManagedDefinesUpdated by queuing a ManagedDefinesUpdatedMessage on the unit of work for
 * the fact's project, with no other work and no filtering.
 */
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ManagedDefines;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenManagedDefines.GetModified
{
    public class QueueMessageToClients: EventHandlerBase,
        IHandle<ManagedDefinesUpdated>,
        IHandleFacts
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork
        )
            : base(unitOfWork)
        {  }
        
        public void Handle(ManagedDefinesUpdated fact)
        {
            // One message is queued per fact, and it carries only the project id.
            UnitOfWork.QueueMessage(new ManagedDefinesUpdatedMessage
            (
                fact.ProjectId
            ));
        }
    }
}
