/*
 * Sorts the take-off sets that pasted calculation-sheet lines refer to into clashing sets and sets
 * that paste unchanged. The clipboard's sets are keyed by upper-cased reference name and sent in
 * one call to the take-off set query service, which returns the clashes. Each take-off-scoped
 * define on each line is then traced to its set through the text before the first dot. A clashing
 * set is recorded once per existing set name and starts as keep-both. Any other set found on the
 * clipboard is recorded as non-conflicting. With ProcessOrder 2 it runs after the global define
 * extractor on the same result.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet.ConflictExtractionStrategies
{
    /// <summary>
    /// Finds the take-off sets referenced by pasted calculation-sheet lines and splits them into
    /// those clashing with the project's sets and those that paste as they are.
    /// </summary>
    public class TakeOffSetConflictExtractor : IMetricCalculationSheetConflictExtractor
    {
        /// <summary>
        /// Protected so that a derived extractor can make the same conflict query.
        /// </summary>
        protected readonly ITakeOffSetQueryService TakeOffSetQueryService;

        public TakeOffSetConflictExtractor(ITakeOffSetQueryService takeOffSetQueryService)
        {
            TakeOffSetQueryService = takeOffSetQueryService;
        }

        public int ProcessOrder => 2;

        public void PopulateResolutionDecisions(MetricCalculationSheetClipboardModel clipboardModel, MetricCalculationSheetConflictResolutionDecisions result)
        {
            var takeOffsByReferenceName = GetTakeOffSetClipboardModelsByName(clipboardModel.TakeOffSets);
            // If the clipboard holds no take-off sets, the method returns before calling the
            // service, and the result is left unchanged.
            if (takeOffsByReferenceName.Count == 0)
            {
                return;
            }

            // A single request covers every clipboard set. The clashes are keyed by upper-cased
            // reference name, and ToDictionary throws if two of them differ only in case.
            var conflicts = TakeOffSetQueryService.GetTakeOffSetConflicts(new GetTakeOffSetConflictsRequest
            {
                ItemsToPaste = takeOffsByReferenceName.Values.ToList()
            }).Conflicts.ToDictionary(i => i.ReferenceName.ToUpperInvariant());

            foreach (var line in clipboardModel.Lines)
            {
                foreach (var define in line.ReferencedDefines.Where(rd => rd.Value.Scope == DefinedValueType.TakeOffDefine))
                {
                    // The set's reference is the text before the first dot, upper-cased, so
                    // "Beam.Length" gives "BEAM". A key with no dot is used whole.
                    var referenceName = define.Key.Split('.')[0].ToUpperInvariant();
                    if (conflicts.TryGetValue(referenceName, out var conflict))
                    {
                        // Entries are deduplicated by the existing set's name, so several lines
                        // that use the same set produce one clash.
                        if (!result.ConflictedTakeOffSets.Keys.Any(k => k.ExistingName == conflict.ExistingItemName))
                        {
                            // A value of null means no decision has been made yet for this clash.
                            result.ConflictedTakeOffSets[GetResolution(conflict, takeOffsByReferenceName)] = null;
                        }
                    }
                    else if (takeOffsByReferenceName.TryGetValue(referenceName, out var takeOffSet))
                    {
                        // This sets the entry through the indexer, so when later lines use the
                        // same set they just store that set again.
                        result.NonConflictingTakeOffSets[referenceName] = takeOffSet;
                    }
                }
            }
        }

        /// <summary>
        /// The clipboard take-off sets keyed by upper-cased reference name.
        /// </summary>
        protected static Dictionary<string, TakeOffSetClipboardModel> GetTakeOffSetClipboardModelsByName(TakeOffSetsClipboardModel takeOffSets)
        {
            var result = new Dictionary<string, TakeOffSetClipboardModel>();
            // Null take-off sets give an empty map. If two sets share an upper-cased reference
            // name, the later one wins.
            foreach (var takeOffSet in takeOffSets?.TakeOffSets ?? new TakeOffSetClipboardModel[0])
            {
                result[takeOffSet.ReferenceName.ToUpperInvariant()] = takeOffSet;
            }

            return result;
        }

        /// <summary>
        /// Every clash starts as keep-both and carries the existing set's details for the dialog.
        /// </summary>
        protected TakeOffSetResolutionDto GetResolution(TakeOffSetsConflictDto conflict, Dictionary<string, TakeOffSetClipboardModel> takeOffsByReferenceName)
        {
            return new TakeOffSetResolutionDto
            {
                TakeOffSet = takeOffsByReferenceName[conflict.ReferenceName.ToUpperInvariant()],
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
