/*
 * Finds which take-off sets referenced from the pasted metrics' calculation sheets clash with sets
 * already in the project. All clipboard take-off sets are sent to the query service in a single
 * request, and the conflicts it returns are indexed by upper-cased reference name. Each line's
 * take-off-scoped defines are then mapped to their set's reference name. Each set is sorted into
 * the conflicted or non-conflicting decisions and recorded once.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet.ConflictExtractionStrategies;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.ConflictExtractionStrategies;

public class TakeOffSetConflictExtractor : Metrics.CalculationSheet.ConflictExtractionStrategies.TakeOffSetConflictExtractor, IMetricConflictExtractor
{
    public TakeOffSetConflictExtractor(ITakeOffSetQueryService takeOffSetQueryService) : base(takeOffSetQueryService)
    {
    }

    public int ProcessOrder => 26;

    public void PopulateResolutionDecisions(MetricsClipboardModel clipboardModel, MetricsConflictResolutionDecisions result)
    {
        var takeOffsByReferenceName = GetTakeOffSetClipboardModelsByName(clipboardModel.TakeOffSets);
        var takeOffConflicts = TakeOffSetQueryService.GetTakeOffSetConflicts(new GetTakeOffSetConflictsRequest
        {
            ItemsToPaste = takeOffsByReferenceName.Values.ToList()
        }).Conflicts;

        // ToDictionary throws if two returned conflicts have reference names that differ only in
        // case.
        var takeOffConflictByReferenceName = takeOffConflicts.ToDictionary(i => i.ReferenceName.ToUpperInvariant());

        foreach (var calculationSheet in clipboardModel.Metrics.Select(e => e.CalculationSheet))
        {
            foreach (var line in calculationSheet.Lines)
            {
                // Only defines scoped to a take-off set are considered here; defines with any
                // other scope are ignored.
                var referencedDefines = line.ReferencedDefines
                    .Where(rd => rd.Value.Scope == DefinedValueType.TakeOffDefine)
                    .ToDictionary(k => k.Key, v => v.Value);
                ProcessReferencedDefines(referencedDefines, takeOffsByReferenceName, takeOffConflictByReferenceName, result);
            }
        }
    }

    private void ProcessReferencedDefines(Dictionary<string, ReferencedDefineClipboardModel> referencedDefines,
        Dictionary<string, TakeOffSetClipboardModel> takeOffsByReferenceName,
        IReadOnlyDictionary<string, TakeOffSetsConflictDto> takeOffConflictByReferenceName,
        MetricsConflictResolutionDecisions result)
    {
        foreach (var defineModel in referencedDefines)
        {
            // The part of a define name before the first dot names its take-off set, so
            // 'Walls.Area' gives 'WALLS'. A name with no dot is used whole.
            var defineReferenceName = defineModel.Key.Split('.')[0].ToUpperInvariant();

            if (takeOffConflictByReferenceName.TryGetValue(defineReferenceName, out var takeOffsConflictDto))
            {
                // A conflicting set is added with a null decision, meaning not yet chosen, the
                // first time it is seen. The continue keeps it out of the non-conflicting set.
                if (!result.ConflictedTakeOffSets.ContainsKey(GetResolution(takeOffsConflictDto, takeOffsByReferenceName)))
                {
                    result.ConflictedTakeOffSets[GetResolution(takeOffsConflictDto, takeOffsByReferenceName)] = null;
                }

                continue;
            }

            if (!result.NonConflictingTakeOffSets.ContainsKey(defineReferenceName))
            {
                // This indexer throws KeyNotFoundException if the clipboard holds no take-off set
                // under this reference name.
                result.NonConflictingTakeOffSets[defineReferenceName] = takeOffsByReferenceName[defineReferenceName];
            }
        }
    }
}
