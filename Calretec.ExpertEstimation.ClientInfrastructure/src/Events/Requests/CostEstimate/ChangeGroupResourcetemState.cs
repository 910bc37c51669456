/*
 * Immutable IChangeItemState carrying a ResourceState that is fixed once in the constructor.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class ChangeGroupResourcetemState : IChangeItemState
{
    public ChangeGroupResourcetemState(ResourceState resourceState)
    {
        ResourceState = resourceState;
    }
    
    public ResourceState ResourceState { get; }
}
