using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests
{
    /// <summary>
    /// Asks the cost estimate screen of the scope to give one of its lines a resource (chosen in
    /// the resource search).
    /// </summary>
    public class SetCostEstimateLineResourceClientRequest : ScopedClientRequestBase
    {
        public SetCostEstimateLineResourceClientRequest(Guid lockScope, Guid lineId, Guid resourceId) : base(lockScope)
        {
            LineId = lineId;
            ResourceId = resourceId;
        }

        public Guid LineId { get; }

        public Guid ResourceId { get; }
    }
}
