/*
 * Turns the conflict decisions into paste requests for global defines and take-off sets. Process
 * runs the globals first and then the take-off sets, writing both into one result. Each phase
 * first collects the names already used by its provider and adds every name it assigns, so each
 * pasted item gets a unique name against both existing items and earlier pasted ones. A conflicted
 * entry is pasted only when its decision, or the default when it has none, is KeepBothItems;
 * non-conflicting entries are always pasted. Take-off sets are renamed in place, including the
 * reference prefix of every define they contain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public class MetricCalculationSheetResultAggregator : IMetricCalculationSheetResultAggregator
    {
        readonly IGlobalDefinesProvider     _globalDefinesProvider;
        readonly ITakeOffSetProvider        _takeOffSetProvider;

        public MetricCalculationSheetResultAggregator(IGlobalDefinesProvider globalDefinesProvider, ITakeOffSetProvider takeOffSetProvider)
        {
            _globalDefinesProvider = globalDefinesProvider;
            _takeOffSetProvider = takeOffSetProvider;
        }

        /// <inheritdoc/>
        public MetricCalculationSheetConflictResults Process(ConflictResolutionDecisions decisions)
        {
            if (decisions == null)
            {
                throw new ArgumentNullException(nameof(decisions));
            }

            var result = new MetricCalculationSheetConflictResults();

            // The two phases share no name lists, so their order does not affect the names chosen.
            ProcessGlobalDefines(result, decisions);
            ProcessTakeoffDefines(result, decisions);

            return result;
        }

        private void ProcessGlobalDefines(MetricCalculationSheetConflictResults results, ConflictResolutionDecisions decisions)
        {
            // Keyed by define name, so a global that appears in several conflicts is pasted once,
            // using its last entry.
            var allConflictedGlobalNames = new Dictionary<string, ReferencedDefineClipboardModel>();
            var allGlobalNames = _globalDefinesProvider.Defines.Select(gd => gd.Name).ToList();

            // Non-conflicting globals claim their names before conflicted ones, so any conflicted
            // global that clashes with them gets a suffix.
            decisions.NonConflictingGlobals
                    .ForEach(g => ProcessGlobalDefinesToPaste(g.Value, results.Globals, allGlobalNames));

            decisions.ConflictedGlobals
                    .Where(i => (i.Value ?? decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
                    .Select(i => i.Key.Reference)
                    .ForEach(def => allConflictedGlobalNames[def.Name] = def);

            allConflictedGlobalNames
                .ForEach(def => ProcessGlobalDefinesToPaste(def.Value, results.Globals, allGlobalNames));
        }

        private void ProcessGlobalDefinesToPaste(ReferencedDefineClipboardModel dto, List<GlobalDefinePasteRequestDto> toPaste,
            List<string> allNames)
        {
            // This duplicate check compares PastedName exactly, while the uniqueness check below
            // ignores case.
            if (toPaste.Any((r) => r.PastedName == dto.Name))
            {
                return;
            }

            // Existing names are compared using the current culture and ignoring case, and the
            // suffix is built from the "_{0}" pattern.
            var uniqueName = dto.Name.ToUniqueString(allNames, StringComparison.CurrentCultureIgnoreCase, "_{0}");

            toPaste.Add(new GlobalDefinePasteRequestDto
            {
                PastedName = dto.Name,
                ResolvedName = uniqueName,
                Description = dto.Description,
                Reference = dto.Reference,
                Value = dto.Value
            });

            // Recording the resolved name makes later globals avoid it.
            allNames.Add(uniqueName);
        }

        private void ProcessTakeoffDefines(MetricCalculationSheetConflictResults results, ConflictResolutionDecisions decisions)
        {
            var modelsToPaste = new Dictionary<string, TakeOffSetClipboardModel>();

            var currentTakeOffs = _takeOffSetProvider.GetTakeOffSets();
            // These sets use the default case-sensitive comparer, while ToUniqueString compares
            // ignoring case.
            var allNames = currentTakeOffs.Select(i => i.Name).ToHashSet();
            var allReferenceNames = currentTakeOffs.Select(i => i.ReferenceName).ToHashSet();

            // Add throws if two non-conflicting sets share a name; conflicted sets below use the
            // indexer and replace any entry with the same name.
            decisions.NonConflictingTakeOffSets.ForEach(t => modelsToPaste.Add(t.Value.Name, t.Value));                                                 

            decisions.ConflictedTakeOffSets
                    .Where(i => (i.Value ?? decisions.DefaultTakeOffSetDecision) == TakeOffSetResolutionDecision.KeepBothItems)
                    .ForEach(r =>
                    {
                        // Keyed by the pasted set's name, so a pasted set conflicting with several
                        // existing sets is pasted once.
                        modelsToPaste[r.Key.TakeOffSet.Name] = r.Key.TakeOffSet;
                    });

            // Each set is renamed in dictionary order, so sets processed earlier keep the lower
            // suffixes.
            modelsToPaste.ForEach(m => ProcessTakeOffsToPaste(m.Value, results.TakeOffs, allNames, allReferenceNames));
        }

        protected void ProcessTakeOffsToPaste(TakeOffSetClipboardModel model, List<TakeOffSetPasteRequest> takeOffs,
                                                HashSet<string> allNames, HashSet<string> allReferenceNames)
        {
            var name = model.Name;
            var existingReference = model.ReferenceName;

            var uniqueName = name.ToUniqueString(allNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");
            // Names and reference names are made unique separately, so the two may get different
            // suffixes.
            var uniqueReferenceName = existingReference.ToUniqueString(allReferenceNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");



            model.TakeOffDefines.ForEach(define =>
            {
                // This assumes each define name starts with the old reference. For example, if
                // "WALLS" became "WALLS (2)", the define "WALLS.Area" becomes "WALLS (2).Area". A
                // define name shorter than the old reference makes Substring throw.
                var update = uniqueReferenceName + define.Name.Substring(existingReference.Length);
                define.Name = update;
            });

            model.ReferenceName = uniqueReferenceName;
            model.Name = uniqueName;

            // Registering both new names keeps the sets pasted after this one from reusing them.
            allNames.Add(uniqueName);
            allReferenceNames.Add(uniqueReferenceName);

            // PastedName and PastedReference keep the names from before renaming, so each request
            // links the original to the renamed model.
            takeOffs.Add(new TakeOffSetPasteRequest
            {
                TakeOffSet = model,
                Resolution = Dtos.TakeOffSets.ConflictResolution.KeepBoth,
                PastedName = name,
                PastedReference = existingReference
            });
        }
    }
}
