/*
 * Checks the take-off sets that pasted resources refer to against take-off sets already in the
 * target. Each result is attached either to the owning resource's decision or to the top level of
 * the paste result. ProcessConflicts checks its arguments and hands the map from resource name to
 * take-off references, along with the pasted sets, to ProcessResource, which makes one conflict
 * query for all pasted sets. Reference names are matched case-insensitively by upper-casing them
 * with the invariant culture. The conflict lookup is kept in a protected field that is replaced on
 * every call, so subclasses can read it after ProcessResource returns.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy
{
    public class TakeOffSets : IResourceConflictExtractor
    {
        protected readonly ITakeOffSetQueryService TakeOffSetQueryService;

        /// <summary>
        /// Holds the conflicts from the latest ProcessResource call, keyed by upper-cased reference
        /// name; it is null until the first call.
        /// </summary>
        protected Dictionary<string, TakeOffSetsConflictDto> TOConflictLookupUsingReferenceName;

        public TakeOffSets(ITakeOffSetQueryService takeOffSetQueryService)
        {
            TakeOffSetQueryService = takeOffSetQueryService;
        }

        /// <summary>
        /// Fixed position of this extractor among the resource conflict extractors; Templates
        /// reports 1 and the user-defined column strategy reports 8.
        /// </summary>
        public int ProcessOrder => 3;

        public bool ApplicableToSameProjectPastes => false;

        public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
        {
            if (models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }

            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            ProcessResource(models.ResourceTakeOffReferenceDependencies, models.TakeOffSets, result);
        }

        protected void ProcessResource(Dictionary<string, HashSet<string>> resourceTakeOffReferenceDependencies, IEnumerable<TakeOffSetClipboardModel> takeOffSets, ConflictResolutionDecisions result)
        {
            // Pasted sets keyed by upper-cased reference name; two pasted sets whose references
            // differ only in case make ToDictionary throw.
            var toLookupUsingReferenceName = takeOffSets.ToDictionary(i => i.ReferenceName.ToUpperInvariant());

            var getTakeOffSetConflictsRequest = new GetTakeOffSetConflictsRequest
            {
                ItemsToPaste = takeOffSets.ToList()
            };

            TOConflictLookupUsingReferenceName = TakeOffSetQueryService.GetTakeOffSetConflicts(getTakeOffSetConflictsRequest).Conflicts.ToDictionary(i => i.ReferenceName.ToUpperInvariant());

            // Maps each resource name to that resource's decision; resources missing from the
            // dependency tree take the else branch below.
            var resourceLookup = result.DependencyTree.ToDictionary(i => i.Key.Name, i => i.Value);

            resourceTakeOffReferenceDependencies.ForEach(i =>
            {
                // Example: a conflicting reference "wall" used by resource R1, which is in the
                // tree, and by R2 and R3, which are not, gives one entry in R1's TakeOffs and one
                // in ConflictedTakeOffSets; the existing-name check skips the second top-level
                // entry for R3.
                if (resourceLookup.TryGetValue(i.Key, out var decision))
                {
                    i.Value.ForEach(takeOffSetReferenceName =>
                    {
                        var takeOffSetReferenceNameToLookup = takeOffSetReferenceName.ToUpperInvariant();
                        if (TOConflictLookupUsingReferenceName.TryGetValue(takeOffSetReferenceNameToLookup, out var conflict))
                        {
                            // check if added previously
                            if (decision.TakeOffs.Keys.FirstOrDefault(res => res.ExistingName == conflict.ExistingItemName) == null)
                            {
                                decision.TakeOffs[GetResolution(conflict, toLookupUsingReferenceName)] = null;
                            }
                        }
                        else
                        {
                            // The indexer assigns rather than adds, so a set referenced by several
                            // resources is stored once; a reference name that is not among the
                            // pasted sets throws KeyNotFoundException.
                            decision.NonConflictingTakeOffs[takeOffSetReferenceNameToLookup] = toLookupUsingReferenceName[takeOffSetReferenceNameToLookup];
                        }
                    });
                }
                else
                {
                    i.Value.ForEach(takeOffSetReferenceName =>
                    {
                        var takeOffSetReferenceNameToLookup = takeOffSetReferenceName.ToUpperInvariant();
                        if (TOConflictLookupUsingReferenceName.TryGetValue(takeOffSetReferenceNameToLookup, out var conflict))
                        {
                            // check if added previously
                            if (result.ConflictedTakeOffSets.Keys.FirstOrDefault(res => res.ExistingName == conflict.ExistingItemName) == null)
                            {
                                result.ConflictedTakeOffSets[GetResolution(conflict, toLookupUsingReferenceName)] = null;
                            }
                        }
                        else
                        {
                            // Same keyed assignment as the branch above, but at the top level of
                            // the result.
                            result.NonConflictingTakeOffSets[takeOffSetReferenceNameToLookup] = toLookupUsingReferenceName[takeOffSetReferenceNameToLookup];
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Finds the pasted set by the conflict's own reference name, so that name must exist among
        /// the pasted sets or the indexer throws; Resolution starts as KeepBoth, and the template
        /// differences of both sides are carried along.
        /// </summary>
        protected TakeOffSetResolutionDto GetResolution(TakeOffSetsConflictDto conflict, Dictionary<string, TakeOffSetClipboardModel> toLookupUsingReferenceName)
        {
            return new TakeOffSetResolutionDto
            {
                TakeOffSet = toLookupUsingReferenceName[conflict.ReferenceName.ToUpperInvariant()],
                ExistingName = conflict.ExistingItemName,
                ExistingReferenceName = conflict.ExistingItemReference,
                ExistingDescription = conflict.ExistingDescription,
                Resolution = ConflictResolution.KeepBoth,
                ExistingTemplateDifferences = conflict.ExistingTemplateDifferences,
                NewTemplateDifferences = conflict.NewTemplateDifferences
            };
        }
    }
}
