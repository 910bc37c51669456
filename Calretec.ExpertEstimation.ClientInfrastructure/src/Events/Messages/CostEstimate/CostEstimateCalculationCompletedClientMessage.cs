/*
 * The constructor parameter is named lockScope, but it is passed to ScopedClientMessageBase
 * exactly as any scope identifier is.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    public class CostEstimateCalculationCompletedClientMessage : ScopedClientMessageBase
    {
        public CostEstimateCalculationCompletedClientMessage(Guid lockScope) 
        : base(lockScope)
        {
        }
    }
}
