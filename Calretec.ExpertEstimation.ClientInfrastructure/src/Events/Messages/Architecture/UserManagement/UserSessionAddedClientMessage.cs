/*
 * Reports a user session being added. The constructor stores the token id in the inherited
 * UserTokenId.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.UserManagement
{
    public class UserSessionAddedClientMessage : ConnectedUserClientMessageBase
    {
        public UserSessionAddedClientMessage(Guid userTokenId)
        {
            UserTokenId = userTokenId;
        }
    }
}
