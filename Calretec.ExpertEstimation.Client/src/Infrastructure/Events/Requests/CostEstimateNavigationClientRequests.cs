using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests
{
    /// <summary>
    /// Asks the cost estimate screen of the scope to show (or hide) its properties pane.
    /// </summary>
    public class ShowCostEstimatePropertiesPaneClientRequest : ScopedClientRequestBase
    {
        public ShowCostEstimatePropertiesPaneClientRequest(Guid lockScope) : base(lockScope)
        {
        }
    }

    /// <summary>
    /// Asks the cost estimate screen of the scope to move to the estimate of the next (or
    /// previous) item of its schedule. Whether there is one is asked with
    /// HasNextCostEstimateClientRequest / HasPreviousCostEstimateClientRequest.
    /// </summary>
    public class MoveToAdjacentCostEstimateClientRequest : ScopedClientRequestBase
    {
        public MoveToAdjacentCostEstimateClientRequest(Guid lockScope, bool moveToNext) : base(lockScope)
        {
            MoveToNext = moveToNext;
        }

        public bool MoveToNext { get; }
    }
}
