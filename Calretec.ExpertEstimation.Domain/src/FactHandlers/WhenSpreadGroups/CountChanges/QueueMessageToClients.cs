/*
 * When the spread-group count changes, queues a message on the unit of work with the project id
 * and whether any spread groups remain.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadGroups.CountChanges
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SpreadGroupCountChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(SpreadGroupCountChanged fact)
        {
            // The flag is true only for a positive count, so a count of zero reports that none
            // remain.
            this.UnitOfWork.QueueMessage(
                new SpreadGroupsUpdatedMessage(
                                               fact.ProjectId,
                                               fact.Count > 0
                                              )
            );
        }
    }
}
