using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The server finished calculating the current project.
    /// </summary>
    public class ProjectCalculatedClientMessage : ClientMessageBase
    {    }
}
