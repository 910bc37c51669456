using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Code sets were added to or removed from the project.
    /// </summary>
    public class CodeSetsAddedOrRemovedClientMessage : ClientMessageBase
    {
        public CodeSetsAddedOrRemovedClientMessage(bool hasCodeSets, bool removed)
        {
            HasCodeSets = hasCodeSets;
            Removed = removed;
        }

        public bool HasCodeSets { get; }

        public bool Removed { get; }
    }
}
