/*
 * Sorts the global defines referenced by the calculation-sheet lines of the pasted metrics into
 * conflicted and non-conflicting sets. The project's existing define names are read once up front,
 * and each referenced global define is then looked up against them. A match is recorded as a
 * conflict that carries the existing name and value but no decision yet. A miss is recorded as
 * pasteable as is. Both sets skip repeats, so a define referenced by many lines appears once.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet.ConflictExtractionStrategies;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.ConflictExtractionStrategies;

public class GlobalDefineConflictExtractor : Metrics.CalculationSheet.ConflictExtractionStrategies.GlobalDefineConflictExtractor, IMetricConflictExtractor
{
    public GlobalDefineConflictExtractor(IGlobalDefinesProvider globalDefinesProvider)
        : base(globalDefinesProvider)
    {
    }

    public int ProcessOrder => 25;

    public void PopulateResolutionDecisions(MetricsClipboardModel clipboardModel, MetricsConflictResolutionDecisions result)
    {
        var existingDefines = GetExistingDefineNames();
        foreach (var lines in clipboardModel.Metrics.Select(m => m.CalculationSheet).Select(cs => cs.Lines))
        {
            foreach (var line in lines)
            {
                foreach (var pair in GetGlobalDefineClipboardModels(line.ReferencedDefines))
                {
                    var define = pair.Value;
                    if (existingDefines.TryGetValue(define.Name.ToUpperInvariant(), out var existingGlobalDefine))
                    {
                        // The keys are newly built resolution objects, so a repeat is found by
                        // scanning for the same resolved name. The null value means no decision
                        // has been made yet.
                        if (!result.ConflictedGlobals.Keys.Any(cgk => cgk.ResolvedName == existingGlobalDefine.Name))
                        {
                            result.ConflictedGlobals.Add(new GlobalDefineResolutionDto
                            {
                                ResolvedName = existingGlobalDefine.Name,
                                ExistingGlobalDefineValue = existingGlobalDefine.Value,
                                Reference = define
                            }, null);
                        }
                    }
                    else if (!result.NonConflictingGlobals.ContainsKey(define.Name))
                    {
                        result.NonConflictingGlobals.Add(define.Name, define);
                    }
                }
            }
        }
    }
}
