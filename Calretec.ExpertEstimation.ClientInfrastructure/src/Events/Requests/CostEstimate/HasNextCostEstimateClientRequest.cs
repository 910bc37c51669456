/*
 * Scoped request whose HasNext flag starts false. The constructor also sets MustBeHandled to
 * false, matching HasPreviousCostEstimateClientRequest.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class HasNextCostEstimateClientRequest : ScopedClientRequestBase
    {
        public HasNextCostEstimateClientRequest(Guid scopeId) :
            base(scopeId)
        {
            MustBeHandled = false;
        }
        
        public Boolean HasNext { get; set; }
    }
}
