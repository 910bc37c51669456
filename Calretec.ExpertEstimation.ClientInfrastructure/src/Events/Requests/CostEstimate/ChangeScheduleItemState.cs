/*
 * Immutable IChangeItemState wrapping a CostScheduleItemState set once in the constructor. Save
 * requests here accept either this or the resource variant.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class ChangeScheduleItemState : IChangeItemState
{
    public ChangeScheduleItemState(CostScheduleItemState itemState)
    {
        ItemState = itemState;
    }
    
    public CostScheduleItemState ItemState { get; }
}
