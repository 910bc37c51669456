/*
 * Unlike its direct counterpart, carries no identifiers; only its type has meaning.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemExcludedFromProjectChangedClientMessage : ClientMessageBase
    {
    }
}
