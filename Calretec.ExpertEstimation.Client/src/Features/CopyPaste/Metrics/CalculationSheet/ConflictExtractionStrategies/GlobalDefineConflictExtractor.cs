/*
 * Collects the global defines used by pasted calculation-sheet lines and sorts each one into the
 * decisions object as clashing or not clashing. Each line's referenced defines are filtered to
 * global scope and matched, ignoring case, against the project's defines. A match records the
 * project's name and value next to the pasted define, and a miss records the pasted define under
 * its own name. With ProcessOrder 1 it runs ahead of the take-off set extractor, and both write
 * into the same result.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet.ConflictExtractionStrategies
{
    /// <summary>
    /// Looks for global defines referenced by pasted calculation-sheet lines whose names the
    /// project already uses.
    /// </summary>
    public class GlobalDefineConflictExtractor : IMetricCalculationSheetConflictExtractor
    {
        /// <summary>
        /// Read each time PopulateResolutionDecisions runs, so matching uses the project's defines
        /// as they are at paste time.
        /// </summary>
        protected readonly IGlobalDefinesProvider GlobalDefinesProvider;

        public GlobalDefineConflictExtractor(IGlobalDefinesProvider globalDefinesProvider)
        {
            GlobalDefinesProvider = globalDefinesProvider;
        }

        public int ProcessOrder => 1;

        public void PopulateResolutionDecisions(MetricCalculationSheetClipboardModel clipboardModel, MetricCalculationSheetConflictResolutionDecisions result)
        {
            // Built once per paste and reused for every line, so the provider's list is walked
            // only once.
            var existingDefines = GetExistingDefineNames();
            foreach (var line in clipboardModel.Lines)
            {
                // A line whose ReferencedDefines is null adds nothing, because
                // GetGlobalDefineClipboardModels returns an empty sequence for it.
                foreach (var pair in GetGlobalDefineClipboardModels(line.ReferencedDefines))
                {
                    var define = pair.Value;
                    // The pasted name is upper-cased to match the map's keys, so "Rate" finds a
                    // project define called "RATE".
                    if (existingDefines.TryGetValue(define.Name.ToUpperInvariant(), out var existingGlobalDefine))
                    {
                        // This checks by the existing define's name, so a define that several
                        // lines reference gets only one clash entry.
                        if (!result.ConflictedGlobals.Keys.Any(cgk => cgk.ResolvedName == existingGlobalDefine.Name))
                        {
                            // The value null stands for a clash with no decision made yet.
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
                        // The pasted define is stored under its own unaltered name, and a name
                        // already stored is not added again.
                        result.NonConflictingGlobals.Add(define.Name, define);
                    }
                }
            }
        }

        /// <summary>
        /// The project's global defines keyed by upper-cased name; a repeated name keeps the last.
        /// </summary>
        protected Dictionary<string, IGlobalDefineDataModel> GetExistingDefineNames()
        {
            var result = new Dictionary<string, IGlobalDefineDataModel>();
            foreach (var define in GlobalDefinesProvider.Defines)
            {
                result[define.Name.ToUpperInvariant()] = define;
            }

            return result;
        }

        /// <summary>
        /// Only the referenced defines scoped as global defines.
        /// </summary>
        protected static IEnumerable<KeyValuePair<string, ReferencedDefineClipboardModel>> GetGlobalDefineClipboardModels(IDictionary<string, ReferencedDefineClipboardModel> referencedDefines)
        {
            // Only the null case is handled here; entries whose scope is anything other than
            // GlobalDefine are dropped.
            return referencedDefines == null
                ? Enumerable.Empty<KeyValuePair<string, ReferencedDefineClipboardModel>>()
                : referencedDefines.Where(rd => rd.Value.Scope == DefinedValueType.GlobalDefine);
        }
    }
}
