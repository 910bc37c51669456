/*
 * Carries no data, so the message type alone conveys the event.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class BestFitOverheadLineNumberClientMessage : ClientMessageBase
    {
    }
}
