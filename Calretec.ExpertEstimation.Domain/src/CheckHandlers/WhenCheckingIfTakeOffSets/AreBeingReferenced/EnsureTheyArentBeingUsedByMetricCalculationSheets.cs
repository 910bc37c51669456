/*
 * Finds where defines belonging to the chosen take-off sets are referenced by metric calculation
 * sheet lines in the project, and records each use on the check. It collects the define names of
 * the selected take-off sets, then walks every line of every sheet result in the project's metric
 * calculation results. A reference counts when its scope is TakeOffDefine and its name is in the
 * collected list. Each hit adds one description and one define name to the check.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingReferenced
{
    using System.Collections.Generic;
    using System.Linq;
    using Checks.TakeOffSets;
    using Entities.MetricCalculationResultsAggregate;
    using Enums;
    using Extensions;
    using FactHandlers;
    using Interfaces;
    using Repositories;
    using Calretec.ExpertEstimation.Extensions;

    public class EnsureTheyArentBeingUsedByMetricCalculationSheets :
        CheckHandlerBase,
        ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByMetricCalculationSheets(
            IMetricCalculationResultsRepository metricCalculationResultsRepository,
            ITakeOffSetRepository takeOffSetRepository)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
            _takeOffSetRepository = takeOffSetRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Deferred filter to the take-off sets listed in check.TakeOffSetIds; enumerated once
            // by the loop that collects names.
            var takeOffSets = _takeOffSetRepository
                .GetForRead(check.ProjectId)
                .Items
                .Where(t => check.TakeOffSetIds.Contains(t.Id));

            // Names from every selected set are merged, so matching is by name alone, whichever
            // set the referenced define came from.
            var defineNamesToCheck = new List<string>();
            foreach (var takeOffSet in takeOffSets)
            {
                defineNamesToCheck
                    .AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            // The whole project's results are loaded once and every sheet in them is searched.
            var metricCalculationResults = _metricCalculationResultsRepository.GetForRead(check.ProjectId);

            // Sheet results are passed through WithoutNullElements on their LineResults before the
            // nested loop reads LineResults.
            var metricCalculationSheetCalculationResults = metricCalculationResults.Results
                .WithoutNullElements(r => r.LineResults);

            foreach (var metricCalculationSheetCalculationResult in metricCalculationSheetCalculationResults)
            {
                foreach (var metricCalculationSheetLineCalculationResult in metricCalculationSheetCalculationResult
                             .LineResults)
                {
                    // Both conditions must hold: a reference with a different scope is ignored
                    // even if its name is in the list.
                    var definesToCheck = metricCalculationSheetLineCalculationResult.ReferencedDefines.Where(x =>
                            x.Value.Scope == DefinedValueType.TakeOffDefine)
                        .Where(x => defineNamesToCheck.Contains(x.Value.Name));
                    foreach (var define in definesToCheck)
                    {
                        // This description holds only the line number, e.g. "Metric Calculation
                        // Sheet Line: 7", so two defines on the same line add two identical
                        // descriptions.
                        check.ReferenceDescriptions.Add(
                            $"Metric Calculation Sheet Line: {metricCalculationSheetLineCalculationResult.LineNumber}");
                        // Added once for each match, so the same name can be added more than once.
                        check.DefineNamesBeingReferenced.Add(define.Value.Name);
                    }
                }
            }
        }
    }
}
