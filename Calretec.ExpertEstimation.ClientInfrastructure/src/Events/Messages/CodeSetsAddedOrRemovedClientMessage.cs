using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Code sets were added to or removed from the project; Removed holds the ids of the removed
    /// ones.
    /// </summary>
    public class CodeSetsAddedOrRemovedClientMessage : ClientMessageBase
    {
        public CodeSetsAddedOrRemovedClientMessage(bool hasCodeSets, IReadOnlyCollection<Guid> removed)
        {
            HasCodeSets = hasCodeSets;
            Removed = removed ?? Array.Empty<Guid>();
        }

        public bool HasCodeSets { get; }

        public IReadOnlyCollection<Guid> Removed { get; }
    }
}
