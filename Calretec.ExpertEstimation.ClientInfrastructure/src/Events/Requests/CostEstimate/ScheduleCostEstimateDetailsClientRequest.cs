/*
 * Scoped request for a schedule item's id, schedule type, optional item state and lock record id.
 * All four are unset after construction.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class ScheduleCostEstimateDetailsClientRequest : ScopedClientRequestBase
{
    public ScheduleCostEstimateDetailsClientRequest(Guid scopeId) :
        base(scopeId)
    {
        // The constructor clears MustBeHandled, like the group resource details request.
        MustBeHandled = false;
    }

    public Guid ScheduleItemId { get; set; }
    
    public CostScheduleType ScheduleType { get; set; }
    
    public CostScheduleItemState? ItemState { get; set; }
    
    public Guid LockRecordId { get; set; }
}
