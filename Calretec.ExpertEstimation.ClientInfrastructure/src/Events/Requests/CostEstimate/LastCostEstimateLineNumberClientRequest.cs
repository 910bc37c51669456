/*
 * Scoped request with a non-nullable LastLineNumber, so an unset value reads as 0, not null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class LastCostEstimateLineNumberClientRequest : ScopedClientRequestBase
{
    public LastCostEstimateLineNumberClientRequest(Guid scopeId) : 
        base(scopeId)
    {
    }
    
    public int LastLineNumber { get; set; }
}
