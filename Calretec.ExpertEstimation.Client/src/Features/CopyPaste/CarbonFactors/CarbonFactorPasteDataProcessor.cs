/*
 * Builds one request per pasted carbon factor: the non-conflicting ones first, then the conflicted
 * ones, each in its dictionary's enumeration order. Every request pairs the clipboard model with a
 * resolution value. The client-side decision enum is translated into the resolution enum sent to
 * the server. Whether a conflict still exists is decided here, against the names passed in, not
 * taken from the earlier extraction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonFactors
{
    /// <summary>
    /// Turns decided carbon factors into paste requests. New factors go without a name conflict; a
    /// conflicted one carries its decision (or the default) for the server. A conflicted factor whose
    /// name the project no longer holds goes as new.
    /// </summary>
    public class CarbonFactorPasteDataProcessor : ICarbonFactorPasteDataProcessor
    {
        /// <summary>
        /// Null dictionaries or a null name list are treated as empty; with no names, every
        /// conflicted factor goes as NoConflict.
        /// </summary>
        public IReadOnlyCollection<CarbonFactorPasteRequestDto> Process(
            IDictionary<string, CarbonFactorClipboardModel> nonConflictingCarbonFactors,
            IDictionary<CarbonFactorResolutionDto, CarbonFactorResolutionDecision?> conflictedCarbonFactors,
            CarbonFactorResolutionDecision defaultCarbonFactorDecision,
            IEnumerable<IHaveAName> existingNames)
        {
            var requests = new List<CarbonFactorPasteRequestDto>();
            // Names match case-insensitively under the current culture, so a project "Steel"
            // catches a pasted "steel".
            var names = new HashSet<string>((existingNames ?? Enumerable.Empty<IHaveAName>()).Select(i => i.Name), StringComparer.CurrentCultureIgnoreCase);

            foreach (var factor in (nonConflictingCarbonFactors ?? new Dictionary<string, CarbonFactorClipboardModel>()).Values)
            {
                requests.Add(new CarbonFactorPasteRequestDto(factor, CarbonFactorNameConflictResolution.NoConflict));
            }

            foreach (var conflict in conflictedCarbonFactors ?? new Dictionary<CarbonFactorResolutionDto, CarbonFactorResolutionDecision?>())
            {
                var factor = conflict.Key.Reference;
                // A null decision means the user left that factor undecided, so the default
                // decision applies.
                var resolution = names.Contains(factor.Name)
                    ? ToNameConflictResolution(conflict.Value ?? defaultCarbonFactorDecision)
                    : CarbonFactorNameConflictResolution.NoConflict;

                requests.Add(new CarbonFactorPasteRequestDto(factor, resolution));
            }

            return requests;
        }

        private static CarbonFactorNameConflictResolution ToNameConflictResolution(CarbonFactorResolutionDecision decision)
        {
            switch (decision)
            {
                case CarbonFactorResolutionDecision.KeepProjectItem:
                    return CarbonFactorNameConflictResolution.KeepExisting;
                case CarbonFactorResolutionDecision.KeepDonor:
                    return CarbonFactorNameConflictResolution.KeepDonor;
                case CarbonFactorResolutionDecision.KeepBothItems:
                    return CarbonFactorNameConflictResolution.KeepBoth;
                default:
                    // Reached only for a value outside the three named members, such as a cast
                    // integer.
                    throw new ArgumentOutOfRangeException(nameof(decision), decision, null);
            }
        }
    }
}
