/*
 * Message with no payload; its type alone signals that local item assignments changed.
 */
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.DataRelay
{
    public class DataRelayLocalItemsAssignedChangedClientMessage : ClientMessageBase
    {
        public DataRelayLocalItemsAssignedChangedClientMessage()
        {
        }
    }
}
