/*
 * On a project total change, queues two messages on the unit of work. The first is a
 * ProjectRecalculatedMessage built from the project id with the total set. The second is a
 * ProjectTotalChangedMessage carrying the same id and total. The two helpers read only the fact
 * and share no state, and Handle calls them in that order.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.TotalChanges
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectTotalChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectTotalChanged fact)
        {
            SendRecalculatedMessage(fact);
            SendProjectTotalChangedBroadcast(fact);
        }

        private void SendRecalculatedMessage(ProjectTotalChanged fact)
        {
            var message = new ProjectRecalculatedMessage(fact.ProjectId)
            {
                ProjectTotal = fact.ProjectTotal
            };

            UnitOfWork.QueueMessage(message);
        }

        private void SendProjectTotalChangedBroadcast(ProjectTotalChanged fact)
        {
            // Unlike the recalculated message, this one gets the project id through a property
            // initialiser rather than the constructor.
            var message = new ProjectTotalChangedMessage
            {
                ProjectId = fact.ProjectId,
                ProjectTotal = fact.ProjectTotal,
            };

            UnitOfWork.QueueMessage(message);
        }
    }
}
