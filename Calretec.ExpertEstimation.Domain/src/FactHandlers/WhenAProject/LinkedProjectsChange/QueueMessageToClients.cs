/*
 * Tells clients that a project's set of links has changed by queueing a
 * LinkedProjectsUpdatedMessage on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectsChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<LinkedProjectsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {
        }

        public void Handle(LinkedProjectsChanged fact)
        {
            // ToList copies Added and Removed into new lists for the message. It throws if either
            // of them is null.
            UnitOfWork.QueueMessage(new LinkedProjectsUpdatedMessage(fact.ProjectId, fact.Added.ToList(), fact.Removed.ToList()));
        }
    }
}
