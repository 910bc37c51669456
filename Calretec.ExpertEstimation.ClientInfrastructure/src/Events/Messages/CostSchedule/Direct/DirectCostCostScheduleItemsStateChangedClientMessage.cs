/*
 * Has no payload, so it names no items; only the type carries meaning.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostCostScheduleItemsStateChangedClientMessage : ClientMessageBase
    {
    }
}
