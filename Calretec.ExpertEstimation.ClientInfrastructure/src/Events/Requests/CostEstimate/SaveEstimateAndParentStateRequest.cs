/*
 * Scoped request that fixes a new IChangeItemState and a CloseOnSave choice at construction.
 * CloseOnSave is a public readonly field, not a property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class SaveEstimateAndParentStateRequest : ScopedClientRequestBase 
{
    public readonly bool CloseOnSave;
        
    public SaveEstimateAndParentStateRequest(Guid scopeId, IChangeItemState newState, bool closeOnSave) : base(scopeId)
    {
        CloseOnSave = closeOnSave;
        NewState = newState;
    }

    public IChangeItemState NewState { get; }
}
