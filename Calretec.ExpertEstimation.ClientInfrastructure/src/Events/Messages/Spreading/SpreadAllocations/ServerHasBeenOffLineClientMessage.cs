/*
 * Scoped client message without data of its own; the constructor just forwards the scope id to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadAllocations
{
    public class ServerHasBeenOffLineClientMessage : ScopedClientMessageBase
    {
        public ServerHasBeenOffLineClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
