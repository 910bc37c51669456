using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates
{
    /// <summary>
    /// Opens (or brings forward) the cost estimate of a direct cost schedule item.
    /// </summary>
    public class DirectScheduleItemCostEstimateActivationContext : IActivationContext
    {
        public DirectScheduleItemCostEstimateActivationContext(Guid costScheduleItemId)
        {
            CostScheduleItemId = costScheduleItemId;
        }

        public Guid CostScheduleItemId { get; }
    }
}
