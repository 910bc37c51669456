/*
 * Holds no identifiers or values; the type alone conveys the event.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemPageBreakChangedClientMessage : ClientMessageBase
    {
    }
}
