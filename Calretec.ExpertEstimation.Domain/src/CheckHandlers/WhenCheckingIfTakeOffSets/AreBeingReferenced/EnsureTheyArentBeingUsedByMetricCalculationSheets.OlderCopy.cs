/*
 * Collects, into the given check, each place where a metric calculation sheet line uses a define
 * from the take-off sets being checked. Check loads the project's take-off sets and gathers the
 * define names of those whose ids the check lists. It then walks every line of every sheet result
 * and, for each matching reference, appends a description and the define name. Nothing is thrown
 * or returned, and findings accumulate on the check object.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingreferenced
{
    public class EnsureTheyArentBeingUsedByMetricCalculationSheets : CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByMetricCalculationSheets(IMetricCalculationResultsRepository metricCalculationResultsRepository,
            ITakeOffSetRepository takeOffSetRepository)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
            _takeOffSetRepository = takeOffSetRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(check.ProjectId);
            var relevantTakeOffSets = takeOffSets.Items.Where(t => check.TakeOffSetIds.Contains(t.Id));
            // Names from all selected sets go into one list, so a name shared by two sets appears
            // twice; Contains below still matches such a name only once per reference.
            var defineNamesToCheck = new List<string>();
            foreach (var takeOffSet in relevantTakeOffSets)
            {
                defineNamesToCheck.AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            var results = _metricCalculationResultsRepository.GetForRead(check.ProjectId);
            // Results without line results are dropped here, so LineResults is never null in the
            // loops below.
            var sheetResults = results.Results.Where(r => r.LineResults != null);
            foreach (var lineResults in sheetResults.Select(r => r.LineResults))
            {
                foreach (var lineResult in lineResults)
                {
                    // Only defines with TakeOffDefine scope count, so another kind of value that happens
                    // to share a define's name is not reported.
                    foreach (var referencedDefine in lineResult.ReferencedDefines.Where(x=>x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add($"Metric Calculation Sheet Line: {lineResult.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                    }
                }
            }
        }
    }
}
