/*
 * Carries no data; receivers can tell it apart only by its type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleResultsCalculatedClientMessage : ClientMessageBase
    {
    }
}
