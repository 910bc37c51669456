using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The current project was locked or unlocked.
    /// </summary>
    public class ProjectLockedChangedClientMessage : ClientMessageBase
    {    }
}
