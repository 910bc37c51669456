/*
 * Works through take-off-set conflicts one at a time while collecting paste requests. The
 * constructor queues a KeepBoth request for each pasted set whose name is not among the conflicts.
 * It also seeds the name and reference pools with the existing and non-conflicting sets, and
 * indexes all pasted sets by name. Each Resolve call handles the conflict at the head of the queue
 * and then removes it. Callers loop on HasMoreConflicts and read GetResults and
 * GetKeepBothResolutions at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste {
    public class TakeOffSetsConflictResolver {

        /// <summary>
        /// Keyed by Name, so a later pasted set with the same name replaces an earlier one.
        /// Conflicts are looked up here by their TakeOffSetName.
        /// </summary>
        private readonly Dictionary<string, TakeOffSetClipboardModel> _itemsToPaste;

        private readonly List<TakeOffSetPasteRequest> _results = new List<TakeOffSetPasteRequest>();

        private readonly HashSet<string> _allSetNames = new HashSet<string>();

        private readonly HashSet<string> _allRefNames = new HashSet<string>();

        private readonly List<TakeOffSetsConflictDto> _conflicts = new List<TakeOffSetsConflictDto>();

        private readonly List<TakeOffSetResolutionDto> _resolutions = new List<TakeOffSetResolutionDto>();

        public TakeOffSetsConflictResolver(ICollection<TakeOffSetClipboardModel> itemsToPaste, TakeOffSetsConflictDto[] conflicts, TakeOffSetItemViewModel[] allTakeOffSets) {
            // Conflicts are matched to pasted sets by exact, case-sensitive name only; reference
            // names play no part here.
            var conflictedItemNames = conflicts.Select(i => i.TakeOffSetName).ToHashSet();

            // This is a lazy query, evaluated again by each of the three uses below.
            var nonConflictingItemsToPaste = itemsToPaste.Where(i => !conflictedItemNames.Contains(i.Name));

            _allSetNames.AddRange(allTakeOffSets.Select(i => i.Name).Union(nonConflictingItemsToPaste.Select(i => i.Name)));
            _allRefNames.AddRange(allTakeOffSets.Select(i => i.ReferenceName).Union(nonConflictingItemsToPaste.Select(i => i.ReferenceName)));

            _results.AddRange(nonConflictingItemsToPaste
                .Select(i => new TakeOffSetPasteRequest {
                    TakeOffSet = i,
                    Resolution = ConflictResolution.KeepBoth
                }));

            _conflicts.AddRange(conflicts);
            _itemsToPaste = new Dictionary<string, TakeOffSetClipboardModel>();
            itemsToPaste.ForEach(item => _itemsToPaste[item.Name] =  item);

        }

        /// <summary>
        /// The head of the list is always the conflict being resolved; this returns null once the
        /// list is empty.
        /// </summary>
        public TakeOffSetsConflictDto CurrentConflict => _conflicts.None() ? null : _conflicts.First();

        public IList<TakeOffSetPasteRequest> GetResults() => _results;

        public bool HasMoreConflicts() => CurrentConflict != null;

        /// <summary>
        /// The current conflict is excluded: 3 queued gives 2, and 0 or 1 both give 0.
        /// </summary>
        public int GetEstimatedConflictsRemaining() => Math.Max(_conflicts.Count - 1, 0);

        public void ResolveAsKeepBoth() {
            if (CurrentConflict == null) {
                return;
            }

            var conflict = CurrentConflict;
            // Throws KeyNotFoundException when the conflict's TakeOffSetName matches no pasted
            // set's Name.
            var pasted = _itemsToPaste[conflict.TakeOffSetName];

            var originalName = pasted.Name;
            var existingReference = pasted.ReferenceName;

            var nameToSuggest = originalName.ToUniqueString(_allSetNames, StringComparison.CurrentCultureIgnoreCase);
            var newRef = existingReference.ToUniqueString(_allRefNames, StringComparison.CurrentCultureIgnoreCase);

            pasted.Name = nameToSuggest;
            // Each define name must start with the old reference, because only the tail after that
            // many characters is kept. With reference W renamed W2, W-Door becomes W2-Door. A
            // define name shorter than the reference makes Substring throw.
            pasted.TakeOffDefines.ForEach(define => {
                var newReferenceString = newRef + define.Name.Substring(existingReference.Length);
                define.Name = newReferenceString;
            });

            pasted.ReferenceName = newRef;

            // Adding the new values stops later conflicts from being given the same name or
            // reference.
            _allRefNames.Add(newRef);
            _allSetNames.Add(nameToSuggest);

            // PastedName and PastedReference hold the values from before the rename, while
            // TakeOffSet carries the renamed object.
            _results.Add(new TakeOffSetPasteRequest {
                TakeOffSet = pasted,
                Resolution = ConflictResolution.KeepBoth,
                PastedName = originalName,
                PastedReference = existingReference
            });

            _resolutions.Add(new TakeOffSetResolutionDto {
                TakeOffSet = pasted,
                ExistingReferenceName = existingReference,
                ExistingName = originalName,
                Resolution = ConflictResolution.KeepBoth
            });

            // This removes the head: CurrentConflict is the list's first element, and Remove takes
            // the first equal entry.
            _conflicts.Remove(CurrentConflict);
        }

        public void ResolveAsKeepExisting() {
            if (CurrentConflict == null) {
                return;
            }

            var takeOffSetToPaste = _itemsToPaste[CurrentConflict.TakeOffSetName];
            // There is no rename and no entry in _resolutions; the set keeps its original name and
            // reference.
            _results.Add(new TakeOffSetPasteRequest { TakeOffSet = takeOffSetToPaste, Resolution = ConflictResolution.KeepExisting, PastedName = takeOffSetToPaste.Name, PastedReference = takeOffSetToPaste.ReferenceName});
            _conflicts.Remove(CurrentConflict);
        }

        public TakeOffSetResolutionDto[] GetKeepBothResolutions() => _resolutions.ToArray();
    }
}
