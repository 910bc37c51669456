/*
 * Scoped save request with an optional IChangeItemState, fixed at construction and null when
 * omitted. It also has a settable Cancel flag that starts false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateSaveClientRequest : ScopedClientRequestBase
{
    public CostEstimateSaveClientRequest(Guid scopeId, IChangeItemState stateChange = null) :
        base(scopeId)
    {
        StateChange = stateChange;
    }

    public IChangeItemState StateChange { get; }

    public Boolean Cancel { get; set; }
}
