/*
 * Scoped client message with no payload; only the scope id is passed to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadAllocations
{
    public class AllocationSavedClientMessage : ScopedClientMessageBase
    {
        public AllocationSavedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
