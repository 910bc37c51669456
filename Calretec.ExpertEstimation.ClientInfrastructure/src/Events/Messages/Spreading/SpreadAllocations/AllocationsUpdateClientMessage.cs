/*
 * Scoped client message carrying nothing beyond the scope id that its constructor hands to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadAllocations
{
    public class AllocationsUpdateClientMessage : ScopedClientMessageBase
    {
        public AllocationsUpdateClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
