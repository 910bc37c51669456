using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ResultGetsCalculated
{
    /// <summary>
    /// Sends a project-wide notice that resource results were calculated.
    /// </summary>
    public class QueueBroadcastMessageToClients : EventHandlerBase, IHandle<ResourceResultsCalculated>, IHandleFacts
    {
        public QueueBroadcastMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceResultsCalculated fact)
        {
            // Queued, so the notice goes out only once the unit of work has committed the results.
            UnitOfWork.QueueMessage(new ResourceResultsCalculatedBroadcastMessage(fact.ProjectId));
        }
    }
}
