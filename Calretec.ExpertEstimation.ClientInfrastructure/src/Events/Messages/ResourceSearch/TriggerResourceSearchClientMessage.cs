/*
 * Client message with no properties or arguments; the type itself is the signal.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceSearch
{
    public class TriggerResourceSearchClientMessage : ClientMessageBase
    {
        public TriggerResourceSearchClientMessage()
        {
        }
    }
}
