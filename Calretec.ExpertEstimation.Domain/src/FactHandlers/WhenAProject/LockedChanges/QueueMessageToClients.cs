/*
 * Tells clients that a project's lock state has changed by queueing a ProjectLockedChangedMessage.
 * The message carries the project id and the new IsLocked value taken from the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LockedChanges
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectLockedChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectLockedChanged fact)
        {
            UnitOfWork.QueueMessage(new ProjectLockedChangedMessage(
                fact.ProjectId,
                fact.IsLocked));
        }
    }
}
