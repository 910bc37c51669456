/*
 * Scoped client message with no fields; the constructor forwards the scope id to
 * ScopedClientMessageBase and does nothing else.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceUsageTree
{
    public class ResourceUsageTreeSetDisplayToUsageClientMessage : ScopedClientMessageBase
    {
        public ResourceUsageTreeSetDisplayToUsageClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
