using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimateLine.ChangesResource
{
    /// <summary>
    /// Sends clients the line id and the resource id carried in the fact.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<CostEstimateLineResourceChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CostEstimateLineResourceChanged fact)
        {
            // Only the resource id is sent, not the resource object.
            UnitOfWork.QueueMessage(new CostEstimateLineResourceChangedMessage(fact.ProjectId, fact.CostEstimateLineId, fact.ResourceId));
        }
    }
}
