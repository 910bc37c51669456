/*
 * Works out the paste-conflict decisions for a metric calculation sheet held on the clipboard.
 * GetAllConflicts starts from the service's default decisions and returns them unchanged when the
 * sheet came from the current project. Otherwise every injected per-area extractor, run in
 * ascending ProcessOrder, adds its entries to that same decisions object. The helpers handle
 * take-off defines: each define key is cut back to a take-off set reference name and matched,
 * ignoring case, against the conflicts the take-off set query service reports. The set is then
 * recorded either as conflicted, with KeepBoth preselected, or as non-conflicting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public class MetricCalculationSheetConflictExtractor : IAllMetricCalculationSheetConflictExtractor
    {
        readonly ICurrentProject                                          _currentProject;
        readonly IConflictResolutionDefaultDecisionsResolutionService     _conflictResolutionDefaultDecisionsResolutionService;
        readonly IEnumerable<IMetricCalculationSheetConflictExtractor>    _conflictExtractors;
        readonly IGlobalDefinesProvider                                   _globalDefinesProvider;
        readonly ITakeOffSetQueryService                                  _takeOffSetQueryService;


        public MetricCalculationSheetConflictExtractor(
            ICurrentProject currentProject,
            IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService,
            IEnumerable<IMetricCalculationSheetConflictExtractor> conflictExtractors,
            IGlobalDefinesProvider globalDefinesProvider,
            ITakeOffSetQueryService takeOffSetQueryService) 
        {
            _currentProject = currentProject;
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
            // OrderBy is deferred, so the sort is redone each time the sequence is enumerated,
            // which happens on every GetAllConflicts call.
            _conflictExtractors = conflictExtractors.OrderBy(extractor => extractor.ProcessOrder);
            _globalDefinesProvider = globalDefinesProvider;
            _takeOffSetQueryService = takeOffSetQueryService;
        }

        /// <inheritdoc/>
        public MetricCalculationSheetConflictResolutionDecisions GetAllConflicts(MetricCalculationSheetClipboardModel model)
        {
            // The defaults are seeded first, so even the early same-project return carries them.
            var result = new MetricCalculationSheetConflictResolutionDecisions(_conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions());

            // A paste back into the project it was copied from needs no conflict checks.
            if (model.SourceProjectId == _currentProject.Id)
            {
                return result;
            }

            // All extractors write into the same result, so an extractor can see entries added by
            // those with a lower ProcessOrder.
            foreach (var extractor in _conflictExtractors)
            {
                extractor.PopulateResolutionDecisions(model, result);
            }

            return result;
        }

        void GetTakeOffDefineConflicts(MetricCalculationSheetConflictResolutionDecisions result, MetricCalculationSheetClipboardModel model)
        {
            // Keys are upper-cased so lookups ignore case, and ToDictionary throws if two pasted
            // sets share a reference name that differs only by case.
            var toLookupUsingReferenceName = model.TakeOffSets.TakeOffSets                                   
                                     .ToDictionary(i => i.ReferenceName.ToUpperInvariant());

            model.Lines.ForEach(line =>
            {
                // Only defines scoped as take-off defines are checked here; other scopes are
                // ignored.
                line.ReferencedDefines
                    .Where(rd => rd.Value.Scope == DefinedValueType.TakeOffDefine)
                    .ForEach(rd => ProcessReferenceDefines(rd, toLookupUsingReferenceName, result));
            });
        }

        protected void ProcessReferenceDefines(
            KeyValuePair<string, ReferencedDefineClipboardModel> referenceDefine,
            Dictionary<string, TakeOffSetClipboardModel> toLookupUsingReferenceName,
            MetricCalculationSheetConflictResolutionDecisions result)
        {
            // The key is cut at its first dot, so a define keyed "walls.Area" looks up reference
            // "WALLS".
            var referenceName = referenceDefine.Key.Split('.')[0].ToUpperInvariant();

            // The request sends every set being pasted, not just the one this define refers to.
            var conflicts = _takeOffSetQueryService
                        .GetTakeOffSetConflicts(new GetTakeOffSetConflictsRequest()
                        {
                            ItemsToPaste = toLookupUsingReferenceName.Values.ToList()
                        })
                        .Conflicts;


            // Conflicts are matched by their upper-cased reference name, the same form used for
            // the clipboard lookup.
            if (conflicts.ToDictionary(i => i.ReferenceName.ToUpperInvariant())
                .TryGetValue(referenceName, out var conflict))
            {
                // The resolution object is the key, and the decision value is left at its default.
                result.ConflictedTakeOffSets[GetResolution(conflict, toLookupUsingReferenceName)] = default;
                return;
            }

            // The indexer throws KeyNotFoundException if the referenced set is not among the
            // clipboard's take-off sets.
            result.NonConflictingTakeOffSets[referenceName] = toLookupUsingReferenceName[referenceName];
        }

        /// <summary>
        /// KeepBoth is preselected, and the existing item's name, reference, description and
        /// template differences are copied so both versions can be shown side by side.
        /// </summary>
        protected TakeOffSetResolutionDto GetResolution(TakeOffSetsConflictDto conflict, Dictionary<string, TakeOffSetClipboardModel> toLookupUsingReferenceName) =>
                            new TakeOffSetResolutionDto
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
