/*
 * Tells clients that a project's calculation properties have changed by queueing a message on the
 * unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.MarginSettingsChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectCalculationPropertiesChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {
        }

        public void Handle(ProjectCalculationPropertiesChanged fact)
        {
            // The message carries only the project id and none of the changed property values.
            UnitOfWork.QueueMessage(new ProjectCalculationPropertiesChangedMessage(fact.ProjectId));
        }
    }
}
