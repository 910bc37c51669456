using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates
{
    /// <summary>
    /// Opens (or brings forward) the cost estimate of a overhead cost schedule item.
    /// </summary>
    public class OverheadScheduleItemCostEstimateActivationContext : IActivationContext
    {
        public OverheadScheduleItemCostEstimateActivationContext(Guid costScheduleItemId)
        {
            CostScheduleItemId = costScheduleItemId;
        }

        public Guid CostScheduleItemId { get; }
    }
}
