/*
 * A scoped signal with no payload: the constructor passes its scope identifier unchanged to
 * ScopedClientMessageBase, so receivers learn only the scope and the type.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    public class ClientSideCostEstimateCalculationCompletedClientMessage : ScopedClientMessageBase
    {
        public ClientSideCostEstimateCalculationCompletedClientMessage(Guid scopeId) 
            : base(scopeId)
        {
        }
    }
}
