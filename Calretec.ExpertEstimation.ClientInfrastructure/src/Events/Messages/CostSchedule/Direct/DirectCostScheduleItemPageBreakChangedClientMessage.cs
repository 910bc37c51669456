/*
 * Holds no item identifiers or values, so the type alone carries the event.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemPageBreakChangedClientMessage : ClientMessageBase
    {
    }
}
