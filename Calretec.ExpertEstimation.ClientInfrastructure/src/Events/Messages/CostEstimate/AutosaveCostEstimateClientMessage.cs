/*
 * Carries only a scope identifier, which the constructor passes unchanged to
 * ScopedClientMessageBase; the type adds no state.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    public class AutosaveCostEstimateClientMessage : ScopedClientMessageBase
    {
        public AutosaveCostEstimateClientMessage(Guid scopeId) 
        : base(scopeId)
        {
        }
    }
}
