/*
 * Has no members and names no items or unit values, so only its type carries meaning.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemUnitChangedClientMessage : ClientMessageBase
    {
    }
}
