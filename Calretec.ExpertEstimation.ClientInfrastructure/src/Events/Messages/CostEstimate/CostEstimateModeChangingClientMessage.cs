using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    /// <summary>
    /// Scoped. Sent before the estimate of the scope changes to another estimate mode (quantity or
    /// production), while the old mode's values are still in place.
    /// </summary>
    public class CostEstimateModeChangingClientMessage : ScopedClientMessageBase
    {
        public CostEstimateModeChangingClientMessage(Guid scopeId, CostEstimateCalculationMode changeToMode) : base(scopeId)
        {
            ChangeToMode = changeToMode;
        }

        public CostEstimateCalculationMode ChangeToMode { get; }
    }
}
