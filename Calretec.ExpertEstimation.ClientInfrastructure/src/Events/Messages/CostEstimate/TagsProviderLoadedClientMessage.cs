using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    /// <summary>
    /// The tags of the current project have been loaded.
    /// </summary>
    public class TagsProviderLoadedClientMessage : ClientMessageBase
    {    }
}
