using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Another project was opened, or the project was closed (ProjectId is null).
    /// </summary>
    public class CurrentProjectChangedClientMessage : ClientMessageBase
    {
        public CurrentProjectChangedClientMessage(Guid? projectId)
        {
            ProjectId = projectId;
        }

        public Guid? ProjectId { get; }
    }
}
