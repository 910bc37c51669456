/*
 * Has no members, so it identifies no particular item; only its type matters.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemNotesLinkedClientMessage : ClientMessageBase
    {
    }
}
