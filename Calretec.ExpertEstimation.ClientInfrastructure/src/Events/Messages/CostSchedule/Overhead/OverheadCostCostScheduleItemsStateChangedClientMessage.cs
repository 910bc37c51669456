/*
 * Names no items; its only content is its type, on top of ClientMessageBase.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostCostScheduleItemsStateChangedClientMessage : ClientMessageBase
    {
    }
}
