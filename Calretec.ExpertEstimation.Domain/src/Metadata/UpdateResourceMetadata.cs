/*
 * Immutable pair of an updated resource and a flag saying whether a calculation must follow that
 * update.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Metadata
{
    public class UpdateResourceMetadata
    {
        public UpdateResourceMetadata(IResource updatedResource, bool requiresCalculation)
        {
            UpdatedResource = updatedResource;
            RequiresCalculation = requiresCalculation;
        }

        public IResource UpdatedResource { get; }

        public bool RequiresCalculation { get; }
    }
}
