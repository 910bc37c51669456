using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The project notes of the current project changed.
    /// </summary>
    public class ProjectNoteContentChangedClientMessage : ClientMessageBase
    {    }
}
