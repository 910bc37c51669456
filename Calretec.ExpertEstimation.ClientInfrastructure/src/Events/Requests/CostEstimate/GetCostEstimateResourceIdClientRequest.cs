/*
 * Scoped request with a settable ResourceId that reads Guid.Empty after construction until a value
 * is assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class GetCostEstimateResourceIdClientRequest : ScopedClientRequestBase
    {
        public GetCostEstimateResourceIdClientRequest(Guid scopeId) :
            base(scopeId)
        {
        }

        public Guid ResourceId {  get; set; }
    }
}
