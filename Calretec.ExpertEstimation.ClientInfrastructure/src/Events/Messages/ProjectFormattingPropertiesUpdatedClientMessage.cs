using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The formatting properties of the current project changed.
    /// </summary>
    public class ProjectFormattingPropertiesUpdatedClientMessage : ClientMessageBase
    {    }
}
