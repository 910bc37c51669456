/*
 * Scoped client message carrying no data of its own; the scope id goes to ScopedClientMessageBase
 * unchanged.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceUsageTree
{
    public class ResourceUsageTreeSetDisplayToAssignmentClientMessage : ScopedClientMessageBase
    {
        public ResourceUsageTreeSetDisplayToAssignmentClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
