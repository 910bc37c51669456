/*
 * Scoped request for a group resource's name, id, optional state and lock record id. All four are
 * unset after construction.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class GroupResourceCostEstimateDetailsClientRequest : ScopedClientRequestBase
{
    public GroupResourceCostEstimateDetailsClientRequest(Guid scopeId) :
        base(scopeId)
    {
        // The constructor clears MustBeHandled, as the schedule details and parent-duration
        // requests here also do.
        MustBeHandled = false;
    }
    
    public String ResourceName { get; set; }
    
    public Guid ResourceId { get; set; }
    
    public ResourceState? ResourceState { get; set; }
    
    public Guid LockRecordId { get; set; }
}
