/*
 * On each change to a project's escalation options, queues one message on the unit of work. The
 * message carries the project id and the escalation options DTO taken from the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.EscalationOptionsChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectEscalationOptionsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) {}

        public void Handle(ProjectEscalationOptionsChanged fact)
        {
            UnitOfWork.QueueMessage(new ProjectEscalationOptionsChangedMessage(fact.ProjectId, fact.EscalationOptionsDto));
        }
    }
}
