/*
 * Has no members and names no items; receivers can tell it apart only by type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemUnitChangedClientMessage : ClientMessageBase
    {
    }
}
