/*
 * Builds the decisions object the conflict dialog edits, seeded with the defaults from the
 * injected service. It indexes the project's profiles by name, then walks the pasted profiles in
 * order and sorts each one into new, conflicted or already present. Names match case-insensitively
 * under the current culture, so "Concrete" and "CONCRETE" count as the same profile. Equivalence
 * ignores ids and compares description, unit, category, notes and factor values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    /// <summary>
    /// Sorts pasted carbon profiles against the project's: a name the project lacks is new (keyed by
    /// name); a name the project has with other content is a conflict, undecided, with a fresh id for
    /// the pasted copy; a name with the same content needs nothing.
    /// </summary>
    public class AllCarbonProfilesConflictExtractor : IAllCarbonProfilesConflictExtractor
    {
        /// <summary>
        /// Supplies the default decisions placed in each result before any conflict is added.
        /// </summary>
        private readonly IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;

        public AllCarbonProfilesConflictExtractor(IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService)
        {
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
        }

        public CarbonProfilesConflictResolutionDecisions GetAllConflicts(
            CarbonProfileClipboardModel[] newProfiles,
            IReadOnlyCollection<CarbonProfileClipboardModel> existingProfiles)
        {
            var result = new CarbonProfilesConflictResolutionDecisions(_conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions());

            // When the project holds several profiles with one name, the first is used for
            // comparison; the check avoids the exception Add throws on a duplicate key.
            var existingByName = new Dictionary<string, CarbonProfileClipboardModel>(StringComparer.CurrentCultureIgnoreCase);
            foreach (var existing in existingProfiles ?? Array.Empty<CarbonProfileClipboardModel>())
            {
                if (!existingByName.ContainsKey(existing.Name))
                {
                    existingByName.Add(existing.Name, existing);
                }
            }

            // Records names already raised as conflicts, so a name pasted twice produces only one
            // conflict entry.
            var conflictedNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

            foreach (var profile in newProfiles ?? Array.Empty<CarbonProfileClipboardModel>())
            {
                if (!existingByName.TryGetValue(profile.Name, out var existing))
                {
                    // A name pasted twice that the project lacks keeps only the first pasted
                    // profile.
                    if (!result.NonConflictingCarbonProfiles.ContainsKey(profile.Name))
                    {
                        result.NonConflictingCarbonProfiles.Add(profile.Name, profile);
                    }

                    continue;
                }

                // Equivalence is tested before the name is claimed. Pasting [A identical, A
                // different] therefore skips the first copy and still raises the second as a
                // conflict.
                if (AreEquivalent(profile, existing) || !conflictedNames.Add(profile.Name))
                {
                    continue;
                }

                // A null value marks the conflict as undecided. The new id is what the pasted copy
                // takes if it is kept.
                result.ConflictedCarbonProfiles.Add(new CarbonProfileResolutionDto { Reference = profile, NewId = Guid.NewGuid() }, null);
            }

            return result;
        }

        private static bool AreEquivalent(CarbonProfileClipboardModel pasted, CarbonProfileClipboardModel existing)
        {
            // Text fields compare case-sensitively under the current culture; two nulls count as
            // equal.
            if (!string.Equals(pasted.Description, existing.Description, StringComparison.CurrentCulture)
                || !string.Equals(pasted.Unit, existing.Unit, StringComparison.CurrentCulture)
                || !string.Equals(pasted.Category, existing.Category, StringComparison.CurrentCulture)
                || !string.Equals(pasted.Notes, existing.Notes, StringComparison.CurrentCulture))
            {
                return false;
            }

            // A missing factor map counts as empty, so null and an empty map are equivalent.
            var pastedFactors = pasted.FactorsValues ?? new Dictionary<string, decimal?>();
            var existingFactors = existing.FactorsValues ?? new Dictionary<string, decimal?>();

            // Equal counts plus a match for every pasted key mean both maps hold the same keys.
            // Decimal equality ignores scale, so 1.5 and 1.50 match; a null value matches only
            // null.
            return pastedFactors.Count == existingFactors.Count
                   && pastedFactors.All(factor => existingFactors.TryGetValue(factor.Key, out var value) && value == factor.Value);
        }
    }
}
