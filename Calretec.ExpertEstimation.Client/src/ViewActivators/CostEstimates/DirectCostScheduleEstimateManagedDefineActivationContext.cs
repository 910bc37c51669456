using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates
{
    /// <summary>
    /// Opens the managed defines of the cost estimate of a direct cost schedule item.
    /// </summary>
    public class DirectCostScheduleEstimateManagedDefineActivationContext : IActivationContext
    {
        public DirectCostScheduleEstimateManagedDefineActivationContext(Guid costScheduleItemId)
        {
            CostScheduleItemId = costScheduleItemId;
        }

        public Guid CostScheduleItemId { get; }
    }
}
