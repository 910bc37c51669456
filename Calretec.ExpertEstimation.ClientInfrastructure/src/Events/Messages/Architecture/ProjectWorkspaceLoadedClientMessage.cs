/*
 * Carries the project name given at construction. The private setter keeps the name fixed, and a
 * null argument is stored as is.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public class ProjectWorkspaceLoadedClientMessage : ClientMessageBase
    {
        public ProjectWorkspaceLoadedClientMessage(string projectName)
        {
            ProjectName = projectName;
        }

        public string ProjectName { get; private set; }
    }
}
