/*
 * Has no members; receivers can tell it apart only by type, not by any contained data.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemNotesUnlinkedClientMessage : ClientMessageBase
    {
    }
}
