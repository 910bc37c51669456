/*
 * Adds no members, so the message type alone carries the signal.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.DataRelay
{
    public class DataRelayCanProceedChangedClientMessage : ClientMessageBase
    {
    }
}
