/*
 * Handles ProjectModifiedDateChanged by queuing a ProjectLastModifiedChanged message on the unit
 * of work. The message carries the project result's id and its new last modified date, and no
 * service beyond the unit of work is needed.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsModifiedDateChanged
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectModifiedDateChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectModifiedDateChanged fact)
        {
            // Both values are read from the project result carried by the fact.
            UnitOfWork.QueueMessage(new ProjectLastModifiedChanged(fact.ProjectResult.Id, fact.ProjectResult.LastModifiedDate));
        }
    }
}
