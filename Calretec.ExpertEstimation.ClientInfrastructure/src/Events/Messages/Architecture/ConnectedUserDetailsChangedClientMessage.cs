/*
 * Names the connected user whose details changed by token id. The id is held in a getter-only
 * property fixed at construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public class ConnectedUserDetailsChangedClientMessage : ClientMessageBase
    {
        public ConnectedUserDetailsChangedClientMessage(Guid userTokenId)
        {
            UserTokenId = userTokenId;
        }

        public Guid UserTokenId { get; }
    }
}
