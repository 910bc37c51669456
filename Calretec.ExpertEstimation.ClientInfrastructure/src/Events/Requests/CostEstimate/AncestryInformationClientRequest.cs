/*
 * Scoped request that passes only its scope id to the base. ParentName, GrandparentId and
 * ParentType start null until they are assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class AncestryInformationClientRequest : ScopedClientRequestBase
{
    public AncestryInformationClientRequest(Guid scopeId) : 
        base(scopeId)
    {
        
    }
    
    public string ParentName { get; set; }
    
    public Guid? GrandparentId { get; set; }
    
    public Type ParentType { get; set; }
}
