/*
 * When spread groups are deleted, queues one message for clients with the project id and the ids
 * of the deleted groups.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadGroups.GetDeleted
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SpreadGroupsDeleted>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(SpreadGroupsDeleted fact)
        {
            // ToArray builds the id array when the message is created, so the message does not
            // hold a lazy query over the fact's collection.
            this.UnitOfWork.QueueMessage(
                new SpreadGroupsDeletedMessage(fact.ProjectId, fact.SpreadGroups.Select(g => g.Id).ToArray())
            );
        }
    }
}
