/*
 * Asks the take-off set query service which pasted sets clash with existing ones. Each pasted
 * model is then sorted into either the conflicted or the non-conflicting part of a decisions
 * object seeded with the default decisions. A model counts as conflicting when its name matches
 * any reported existing name, or its reference matches any reported existing reference, both
 * compared after invariant upper-casing. Conflicted models become resolution DTOs that start as
 * KeepBoth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets {
    public class TakeOffSetConflictExtractor : ITakeOffSetConflictExtractor {

        private readonly ITakeOffSetQueryService _takeOffSetQueryService;
        private readonly IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;


        public TakeOffSetConflictExtractor(ITakeOffSetQueryService takeOffSetQueryService, IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService) {
            _takeOffSetQueryService = takeOffSetQueryService;
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
        }

        public TakeOffSetsConflictResolutionDecisions GetAllConflicts(IEnumerable<TakeOffSetClipboardModel> models) {

            if (models == null) {
                throw new ArgumentNullException(nameof(models));
            }

            // Empty input is rejected as well as null, so callers must skip the call when nothing
            // was copied.
            if (!models.Any()) {
                throw new ArgumentException($"{nameof(models)} must not be zero.", nameof(models));
            }

            var defaults = _conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions();

            var result = new TakeOffSetsConflictResolutionDecisions(defaults);
            var conflicts = _takeOffSetQueryService.GetTakeOffSetConflicts(new GetTakeOffSetConflictsRequest {
                ItemsToPaste = models.ToList()
            });

            // These are two independent sets: a name clash alone or a reference clash alone is
            // enough. Both are compared in invariant upper case, so "Wall" and "WALL" collide.
            var conflictedNames = conflicts.Conflicts.Select(i => i.ExistingItemName.ToUpperInvariant()).ToHashSet();
            var conflictedReferences = conflicts.Conflicts.Select(i => i.ExistingItemReference.ToUpperInvariant()).ToHashSet();
            models.ForEach(model => {
                if (conflictedNames.Contains(model.Name.ToUpperInvariant()) || conflictedReferences.Contains(model.ReferenceName.ToUpperInvariant())) {
                    // The name match is tried first. The fallback First cannot throw, because
                    // reaching this branch without a name match means the reference set already
                    // contained this model's reference.
                    var conflict = conflicts.Conflicts.FirstOrDefault(i => i.ExistingItemName.ToUpperInvariant() == model.Name.ToUpperInvariant())
                        ?? conflicts.Conflicts.First(i => i.ExistingItemReference.ToUpperInvariant() == model.ReferenceName.ToUpperInvariant());
                    // The DTO is the key, and the null value means no choice has been made yet.
                    // TakeOffSetResultAggregator then falls back to DefaultTakeOffSetDecision for
                    // it.
                    result.ConflictedTakeOffSets[GetResolution(conflict, model)] = null;
                    return;
                }

                // This is keyed by reference name, so if two pasted models share a reference, only
                // the later one stays here.
                result.NonConflictingTakeOffSets[model.ReferenceName] = model;

            });

            return result;

        }

        /// <summary>
        /// Copies the existing item's name, reference, description and both template-difference
        /// values from the conflict next to the pasted model, with KeepBoth as the starting
        /// resolution.
        /// </summary>
        protected TakeOffSetResolutionDto GetResolution(Dtos.TakeOffSets.TakeOffSetsConflictDto conflict, TakeOffSetClipboardModel model) {
            return new TakeOffSetResolutionDto {
                TakeOffSet = model,
                ExistingName = conflict.ExistingItemName,
                ExistingReferenceName = conflict.ExistingItemReference,
                ExistingDescription = conflict.ExistingDescription,
                Resolution = Dtos.TakeOffSets.ConflictResolution.KeepBoth,
                ExistingTemplateDifferences = conflict.ExistingTemplateDifferences,
                NewTemplateDifferences = conflict.NewTemplateDifferences
            };
        }

    }
}
