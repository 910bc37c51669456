/*
 * Mirror of HasNextCostEstimateClientRequest: HasPrevious starts false and the constructor sets
 * MustBeHandled to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class HasPreviousCostEstimateClientRequest : ScopedClientRequestBase
{
    public HasPreviousCostEstimateClientRequest(Guid scopeId) : 
        base(scopeId)
    {
        MustBeHandled = false;
    }
    
    public Boolean HasPrevious { get; set; }
}
