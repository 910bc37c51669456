/*
 * Is the abstract base for messages about a connected user. Subclasses assign UserTokenId in their
 * constructors through the protected setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.UserManagement
{
    public abstract class ConnectedUserClientMessageBase : ClientMessageBase
    {
        public Guid UserTokenId { get; protected set; }

        protected ConnectedUserClientMessageBase() { }
    }
}
