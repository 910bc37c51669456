/*
 * Signals that project infos have finished loading; no data comes with it.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectInfosLoadedClientMessage : ClientMessageBase
    {
        public ProjectInfosLoadedClientMessage()
        {
        }
    }
}
