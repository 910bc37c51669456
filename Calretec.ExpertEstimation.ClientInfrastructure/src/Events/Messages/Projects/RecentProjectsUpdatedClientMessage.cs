/*
 * Signals a change to recent projects, with no data beyond the type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class RecentProjectsUpdatedClientMessage : ClientMessageBase
    {
        public RecentProjectsUpdatedClientMessage()
        {
        }
    }
}
