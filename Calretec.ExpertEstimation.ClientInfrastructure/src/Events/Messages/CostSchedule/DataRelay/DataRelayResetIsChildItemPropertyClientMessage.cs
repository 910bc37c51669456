/*
 * Has no members; receivers can tell it apart only by its type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.DataRelay
{
    public class DataRelayResetIsChildItemPropertyClientMessage : ClientMessageBase
    {
    }
}
