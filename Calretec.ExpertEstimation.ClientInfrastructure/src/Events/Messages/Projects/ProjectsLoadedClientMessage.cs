/*
 * Signals that projects have loaded; the type alone is the payload.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectsLoadedClientMessage : ClientMessageBase
    {
        public ProjectsLoadedClientMessage()
        {
        }
    }
}
