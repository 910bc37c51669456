/*
 * Pairs a carbon factor clipboard model with the chosen way of resolving name conflicts. Both
 * values are fixed at construction through get-only properties.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles
{
    public sealed class CarbonFactorPasteRequestDto
    {
        public CarbonFactorPasteRequestDto(CarbonFactorClipboardModel model, CarbonFactorNameConflictResolution nameConflictResolution)
        {
            Model = model;
            NameConflictResolution = nameConflictResolution;
        }

        public CarbonFactorClipboardModel Model { get; }

        public CarbonFactorNameConflictResolution NameConflictResolution { get; }
    }
}
