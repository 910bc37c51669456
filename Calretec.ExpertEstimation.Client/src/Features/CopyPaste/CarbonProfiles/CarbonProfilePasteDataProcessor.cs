/*
 * Builds one request per pasted carbon profile: non-conflicting ones first, then conflicted ones.
 * Before wrapping each one, it calls SetId on the clipboard model held in the dictionary, not on a
 * copy. Conflicted profiles always take the id the extractor chose. New profiles take a fresh id
 * only when the caller asks for it. The resolution sent depends on whether the profile's name is
 * still among the names passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    /// <summary>
    /// Turns decided carbon profiles into paste requests. New profiles go without a name conflict; a
    /// conflicted one carries its decision (or the default) for the server, under the id its
    /// allocations were mapped to. A conflicted profile whose name the project no longer holds goes as
    /// new.
    /// </summary>
    public class CarbonProfilePasteDataProcessor : ICarbonProfilePasteDataProcessor
    {
        public IReadOnlyCollection<CarbonProfilePasteRequestDto> Process(
            IDictionary<string, CarbonProfileClipboardModel> nonConflictingCarbonProfiles,
            IDictionary<CarbonProfileResolutionDto, CarbonProfileResolutionDecision?> conflictedCarbonProfiles,
            CarbonProfileResolutionDecision defaultCarbonProfileDecision,
            IEnumerable<IHaveAName> existingNames,
            bool assignNewIdsToProfiles)
        {
            var requests = new List<CarbonProfilePasteRequestDto>();
            // Names match case-insensitively under the current culture; a null list leaves the set
            // empty.
            var names = new HashSet<string>((existingNames ?? Enumerable.Empty<IHaveAName>()).Select(i => i.Name), StringComparer.CurrentCultureIgnoreCase);

            foreach (var profile in (nonConflictingCarbonProfiles ?? new Dictionary<string, CarbonProfileClipboardModel>()).Values)
            {
                // With false, the profile keeps the id it had on the clipboard.
                if (assignNewIdsToProfiles)
                {
                    profile.SetId(Guid.NewGuid());
                }

                requests.Add(new CarbonProfilePasteRequestDto(profile, CarbonProfileNameConflictResolution.NoConflict));
            }

            foreach (var conflict in conflictedCarbonProfiles ?? new Dictionary<CarbonProfileResolutionDto, CarbonProfileResolutionDecision?>())
            {
                var profile = conflict.Key.Reference;
                // Applied whatever the flag, so the id chosen during extraction is the one the
                // request carries.
                profile.SetId(conflict.Key.NewId);

                // If the pasted name "Timber" is no longer among the names, it goes as NoConflict.
                // Otherwise the user's decision, or the default when undecided, is translated.
                var resolution = names.Contains(profile.Name)
                    ? ToNameConflictResolution(conflict.Value ?? defaultCarbonProfileDecision)
                    : CarbonProfileNameConflictResolution.NoConflict;

                requests.Add(new CarbonProfilePasteRequestDto(profile, resolution));
            }

            return requests;
        }

        private static CarbonProfileNameConflictResolution ToNameConflictResolution(CarbonProfileResolutionDecision decision)
        {
            switch (decision)
            {
                case CarbonProfileResolutionDecision.KeepProjectItem:
                    return CarbonProfileNameConflictResolution.KeepExisting;
                case CarbonProfileResolutionDecision.KeepDonor:
                    return CarbonProfileNameConflictResolution.KeepDonor;
                case CarbonProfileResolutionDecision.KeepBothItems:
                    return CarbonProfileNameConflictResolution.KeepBoth;
                default:
                    // Reached only for a value outside the three named members.
                    throw new ArgumentOutOfRangeException(nameof(decision), decision, null);
            }
        }
    }
}
