using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The current project has loaded and can be worked on.
    /// </summary>
    public class CurrentProjectReadyClientMessage : ClientMessageBase
    {    }
}
