/*
 * Contract that resolves conflicts between clipboard carbon profiles and the existing profile set,
 * returning conflict results in one call.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    public interface IAllCarbonProfilesConflictResolutionProcessor
    {
        CarbonProfileConflictResults ResolveAnyConflicts(
            CarbonProfileClipboardModel[] clipboardProfiles,
            CarbonProfilesClipboardModel existingCarbonProfiles);
    }
}
