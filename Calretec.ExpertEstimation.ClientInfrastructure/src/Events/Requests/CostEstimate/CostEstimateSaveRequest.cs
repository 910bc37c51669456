/*
 * Same shape as CostEstimateSaveClientRequest. The optional state change is captured read-only at
 * construction and is null if omitted. Cancel defaults to false.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateSaveRequest : ScopedClientRequestBase
{
    public CostEstimateSaveRequest(Guid scopeId, IChangeItemState stateChange = null) :
        base(scopeId)
    {
        StateChange = stateChange;
    }

    public IChangeItemState StateChange { get; }

    public Boolean Cancel { get; set; }
}
