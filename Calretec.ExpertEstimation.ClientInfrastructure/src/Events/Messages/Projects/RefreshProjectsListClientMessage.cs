/*
 * Signals a refresh of the projects list; no data comes with the message.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class RefreshProjectsListClientMessage : ClientMessageBase
    {
        public RefreshProjectsListClientMessage()
        {
        }
    }
}
