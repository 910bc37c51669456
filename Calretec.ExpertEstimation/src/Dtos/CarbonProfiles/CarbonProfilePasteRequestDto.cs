/*
 * Pairs a carbon profile clipboard model with the chosen way of resolving name conflicts. Both
 * values are fixed at construction through get-only properties.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles
{
    public sealed class CarbonProfilePasteRequestDto
    {
        public CarbonProfilePasteRequestDto(CarbonProfileClipboardModel model, CarbonProfileNameConflictResolution nameConflictResolution)
        {
            Model = model;
            NameConflictResolution = nameConflictResolution;
        }

        public CarbonProfileClipboardModel Model { get; }

        public CarbonProfileNameConflictResolution NameConflictResolution { get; }
    }
}
