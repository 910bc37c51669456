/*
 * When a project's resource user columns change, queues a ResourceUserColumnsChangedMessage on the
 * unit of work with the project id and the new set of columns.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ResourceUserColumnsChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceUserColumnsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceUserColumnsChanged fact)
        {
            // ToArray copies the new columns at handling time, so the message holds an array
            // rather than the fact's own sequence.
            UnitOfWork.QueueMessage(new ResourceUserColumnsChangedMessage(fact.ProjectId,
                fact.NewUserColumns.ToArray()));
        }
    }
}
