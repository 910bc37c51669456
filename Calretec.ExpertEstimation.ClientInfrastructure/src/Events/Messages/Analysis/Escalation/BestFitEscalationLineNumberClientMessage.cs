/*
 * Carries no data. The message type alone is the signal.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.Escalation
{
    public class BestFitEscalationLineNumberClientMessage : ClientMessageBase
    {
    }
}
