/*
 * Scoped request with a settable CostScheduleLineId that reads Guid.Empty until it is assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule;

public class GetCostEstimateScheduleItemIdClientRequest : ScopedClientRequestBase
{
    public GetCostEstimateScheduleItemIdClientRequest(Guid scopeId) : 
        base(scopeId)
    {
        
    }
    
    public Guid CostScheduleLineId { get; set; }
}
