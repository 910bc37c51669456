/*
 * Adds no state of its own: the scope identifier goes straight to ScopedClientMessageBase, and
 * only the type tells this message apart.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    public class BoldingChangedClientMessage : ScopedClientMessageBase
    {
        public BoldingChangedClientMessage(Guid scopeId) 
        : base(scopeId)
        {
        }
    }
}
