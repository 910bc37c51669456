/*
 * Carries no data. The message type alone is the signal.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers
{
    public class LocalResourceUnitsUpdatedClientMessage : ClientMessageBase
    {
    }
}
