/*
 * Reports a user opening the project. The constructor stores the token id in the inherited
 * UserTokenId.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.UserManagement
{
    public class UserOpenedProjectClientMessage : ConnectedUserClientMessageBase
    {
        public UserOpenedProjectClientMessage(Guid userTokenId)
        {
            UserTokenId = userTokenId;
        }
    }
}
