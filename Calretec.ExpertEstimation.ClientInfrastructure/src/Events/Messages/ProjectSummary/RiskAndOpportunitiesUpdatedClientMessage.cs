/*
 * Signals a risk and opportunity update, with no payload and no scope Guid.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class RiskAndOpportunitiesUpdatedClientMessage : ClientMessageBase
    {
        public RiskAndOpportunitiesUpdatedClientMessage()
        {

        }
    }
}
