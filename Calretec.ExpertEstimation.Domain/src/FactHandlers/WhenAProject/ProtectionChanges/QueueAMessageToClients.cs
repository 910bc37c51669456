/*
 * Turns a project protection change into a ProjectProtectionChangeMessage and queues it on the
 * unit of work, not sending it directly. The message carries the project id, whether the project
 * is protected, and whether read-only access is allowed.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ProtectionChanges
{
    public class QueueAMessageToClients : EventHandlerBase, IHandle<ProjectProtectionChanged>
    {
        public QueueAMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectProtectionChanged fact)
        {
            UnitOfWork.QueueMessage(new ProjectProtectionChangeMessage(fact.ProjectId, fact.IsProtected, fact.AllowReadOnlyAccess));
        }
    }
}
