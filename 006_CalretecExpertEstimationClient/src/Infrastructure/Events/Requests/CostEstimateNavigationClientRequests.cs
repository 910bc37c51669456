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
    /// previous) item of its schedule. CanMove is filled by the screen when it only answers
    /// whether it could (Execute false).
    /// </summary>
    public class MoveToAdjacentCostEstimateClientRequest : ScopedClientRequestBase
    {
        public MoveToAdjacentCostEstimateClientRequest(Guid lockScope, bool moveToNext, bool execute) : base(lockScope)
        {
            MoveToNext = moveToNext;
            Execute = execute;
            MustBeHandled = false;
        }

        public bool MoveToNext { get; }

        public bool Execute { get; }

        public bool CanMove { get; set; }
    }
}
