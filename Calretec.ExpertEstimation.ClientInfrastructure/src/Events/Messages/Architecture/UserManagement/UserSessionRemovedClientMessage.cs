/*
 * Reports a user session being removed. The constructor stores the token id in the inherited
 * UserTokenId.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.UserManagement
{
    public class UserSessionRemovedClientMessage : ConnectedUserClientMessageBase
    {
        public UserSessionRemovedClientMessage(Guid userTokenId)
        {
            UserTokenId = userTokenId;
        }
    }
}
