/*
 * Scoped request whose SelectedUnits string array is null, not empty, after construction until it
 * is assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class GetCurrentResourceExplorerUnitColumnsRequest : ScopedClientRequestBase
{
    public GetCurrentResourceExplorerUnitColumnsRequest(Guid scopeId) : 
        base(scopeId)
    {
        
    }
    
    public String[] SelectedUnits { get; set; }
}
