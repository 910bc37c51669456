/*
 * Carries a server token id. The constructor stores it in a getter-only property, so it cannot
 * change afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public class ServerTokenIdUpdatedClientMessage : ClientMessageBase
    {
        public ServerTokenIdUpdatedClientMessage(Guid serverTokenId)
        {
            ServerTokenId = serverTokenId;
        }

        public Guid ServerTokenId { get; }
    }
}
