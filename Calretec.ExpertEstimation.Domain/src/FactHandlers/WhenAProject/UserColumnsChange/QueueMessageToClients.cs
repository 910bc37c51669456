/*
 * When a project's user columns change, queues a ProjectUserColumnsChangedMessage on the unit of
 * work with the project id and an array copy of the new columns. It matches the resource column
 * handler, but for project-level columns.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.UserColumnsChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectUserColumnsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectUserColumnsChanged fact)
        {
            UnitOfWork.QueueMessage(new ProjectUserColumnsChangedMessage(fact.ProjectId, fact.NewUserColumns.ToArray()));
        }
    }
}
