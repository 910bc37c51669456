/*
 * Adds no members to ClientMessageBase, so the type alone conveys the event.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class BestFitDirectCodeAllocationLineNumberClientMessage : ClientMessageBase
    {
    }
}
