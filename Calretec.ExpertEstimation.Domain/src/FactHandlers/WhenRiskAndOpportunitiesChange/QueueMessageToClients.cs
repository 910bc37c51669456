/*
 * When risks and opportunities change, this queues a RiskAndOpportunitiesUpdatedMessage for the
 * fact's project on the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Margin;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectMargins;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenRiskAndOpportunitiesChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<RiskAndOpportunitiesChanged>
    {
        public QueueMessageToClients(
            IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }
        public void Handle( RiskAndOpportunitiesChanged fact )
        {
            // Only the project id from the fact goes into the message.
            UnitOfWork.QueueMessage( new RiskAndOpportunitiesUpdatedMessage( fact.ProjectId ) );
        }
    }
}
