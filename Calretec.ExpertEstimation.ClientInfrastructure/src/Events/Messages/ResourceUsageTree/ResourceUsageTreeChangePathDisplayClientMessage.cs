/*
 * Scoped client message with no payload; its constructor only passes the scope id on to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceUsageTree
{
    public class ResourceUsageTreeChangePathDisplayClientMessage : ScopedClientMessageBase
    {
        public ResourceUsageTreeChangePathDisplayClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
