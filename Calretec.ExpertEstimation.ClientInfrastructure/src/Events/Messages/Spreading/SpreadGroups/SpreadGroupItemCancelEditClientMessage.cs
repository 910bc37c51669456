/*
 * Parameterless client message carrying no data; its type alone is the signal to subscribers.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadGroups
{
    public class SpreadGroupItemCancelEditClientMessage : ClientMessageBase
    {
        public SpreadGroupItemCancelEditClientMessage()
        {
        }
    }
}
