/*
 * Contract that compares an array of clipboard carbon profiles with the existing ones and returns
 * the conflict resolution decisions for them.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    public interface IAllCarbonProfilesConflictExtractor
    {
        CarbonProfilesConflictResolutionDecisions GetAllConflicts(
            CarbonProfileClipboardModel[] newProfiles,
            IReadOnlyCollection<CarbonProfileClipboardModel> existingProfiles);
    }
}
