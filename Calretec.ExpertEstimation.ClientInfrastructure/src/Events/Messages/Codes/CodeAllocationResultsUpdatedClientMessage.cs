using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes
{
    /// <summary>
    /// The code allocation results of the current project were calculated again.
    /// </summary>
    public class CodeAllocationResultsUpdatedClientMessage : ClientMessageBase
    {
    }
}
