/*
 * Adds no members, so the notes-linked event names no items.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemNotesLinkedClientMessage : ClientMessageBase
    {
    }
}
