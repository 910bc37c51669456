/*
 * Signals that the available projects were updated; the message carries no data.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class AvailableProjectsUpdatedClientMessage : ClientMessageBase
    {
        public AvailableProjectsUpdatedClientMessage()
        {
        }
    }
}
