/*
 * Reports a user closing the project. The constructor stores the token id in the inherited
 * UserTokenId.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.UserManagement
{
    public class UserClosedProjectClientMessage : ConnectedUserClientMessageBase
    {
        public UserClosedProjectClientMessage(Guid userTokenId)
        {
            UserTokenId = userTokenId;
        }
    }
}
