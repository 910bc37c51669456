/*
 * Scoped request with a settable CostEstimateId that reads Guid.Empty until something assigns it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class GetCostEstimateIdClientRequest : ScopedClientRequestBase
{
    public GetCostEstimateIdClientRequest(Guid scopeId) : 
        base(scopeId)
    {
        
    }
    
    public Guid CostEstimateId { get; set; }
}
