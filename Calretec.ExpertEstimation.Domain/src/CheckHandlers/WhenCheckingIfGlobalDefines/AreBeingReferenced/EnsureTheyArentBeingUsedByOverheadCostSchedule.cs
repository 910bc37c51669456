/*
 * Reports where an overhead cost schedule still references any of the global defines named in an
 * AreBeingReferencedCheck. Check loads the project's overhead schedule calculation results,
 * fetches the cost estimate results they point to, and maps schedule item Ids to line numbers. It
 * then hands these to two scans that write into the same check. CheckCostEstimates runs first and
 * looks inside each linked cost estimate's lines, then CheckCostSchedule looks at the schedule
 * results' own define references. Both scans add one description and one define name per matching
 * reference, so the two lists on the check grow in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByOverheadCostSchedule
        : CheckHandlerBase
            , Interfaces.ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IOverheadCostScheduleRepository
            _overheadCostScheduleRepository;

        private readonly IOverheadCostScheduleCalculationResultsRepository
            _overheadCostScheduleCalculationResultsRepository;

        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService
            _costEstimateCalculationResultsQueryDomainService;

        public EnsureTheyArentBeingUsedByOverheadCostSchedule(
            IOverheadCostScheduleRepository overheadCostScheduleRepository
            , IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository
            , IOverheadCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService
        )
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _costEstimateCalculationResultsQueryDomainService = costEstimateCalculationResultsQueryDomainService;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var results = _overheadCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId);

            var defineNamesToCheck = check.DefineNames;
            
            // Collecting into a HashSet means an estimate result shared by several schedule
            // results is requested only once.
            var costEstimateResultIds = results.ItemsById.Values
                .Select(r => r.CostEstimateCalculationResultId)
                .ToHashSet();

            var estimateResultsById = _costEstimateCalculationResultsQueryDomainService
                .GetCostEstimateCalculationResultsById(check.ProjectId, costEstimateResultIds);

            var itemLineNumberById = _overheadCostScheduleRepository.GetForRead(check.ProjectId)
                .ItemsById.Values.ToDictionaryWithCapacity(k => k.Id,
                    v => v.LineNumber);

            // Estimate-line references are added before schedule-line ones, which fixes the order
            // of entries in the check's lists.
            CheckCostEstimates(check, results, itemLineNumberById, estimateResultsById, defineNamesToCheck);

            CheckCostSchedule(check, results, itemLineNumberById, defineNamesToCheck);
        }

        private void CheckCostSchedule(
            AreBeingReferencedCheck check,
            OverheadCostScheduleCalculationResults results,
            Dictionary<Guid, int> itemLineNumberById,
            string[] defineNamesToCheck
        )
        {
            // The outer filter keeps only results with at least one matching global define, and
            // the inner filter picks out those defines; a define of another scope that has a
            // checked name is not reported.
            foreach (var nextResult in results.ItemsById.Values
                         .Where(l => l.ReferencedDefines.Values
                             .Any(d => d.Scope == DefinedValueType.GlobalDefine 
                                       && defineNamesToCheck.Contains(d.Name))))
            {
                foreach (var nextDefine in nextResult.ReferencedDefines
                             .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                             .Where(source => defineNamesToCheck.Contains(source.Value.Name)))
                {
                    check.ReferenceDescriptions.Add(
                        $"Overhead Cost Schedule Line: {itemLineNumberById.GetValueOrDefault(nextResult.Id)}");
                    check.DefineNamesBeingReferenced.Add(nextDefine.Value.Name);
                }
            }
        }

        private static void CheckCostEstimates(
            AreBeingReferencedCheck check,
            OverheadCostScheduleCalculationResults results,
            Dictionary<Guid, int> itemLineNumberById,
            IDictionary<Guid, ICostEstimateCalculationResult> estimateResultsById,
            string[] defineNamesToCheck
        )
        {
            // Results whose estimate Id has no non-null entry in estimateResultsById, or whose
            // estimate has null or empty LineResults, are filtered out here, so the indexer below
            // always finds its key.
            foreach (var nextResult in results.ItemsById.Values
                         .Where(r => estimateResultsById.GetValueOrDefault(r.CostEstimateCalculationResultId) is
                         { } costEstimateResult && !costEstimateResult.LineResults.IsNullOrEmpty()
                         && costEstimateResult.LineResults.Any(l =>
                             l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.GlobalDefine
                                                                 && defineNamesToCheck.Contains(d.Name))))
                         .ToArray())
            {
                var lineResults = estimateResultsById[nextResult.CostEstimateCalculationResultId].LineResults;
                var lineResultsWithDefines = lineResults.Where(l =>
                    l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.GlobalDefine
                                                        && defineNamesToCheck.Contains(d.Name)));

                foreach (var nextLine in lineResultsWithDefines.ToArray())
                {
                    var referencedDefines = nextLine.ReferencedDefines
                        .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                        .Where(source => defineNamesToCheck.Contains(source.Value.Name));
                    foreach (var nextDefine in referencedDefines.ToArray())
                    {
                        check.ReferenceDescriptions.Add(
                            $"Overhead Cost Schedule Line: {itemLineNumberById.GetValueOrDefault(nextResult.Id)}, CostEstimate Line: {nextLine.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(nextDefine.Value.Name);
                    }
                }
            }
        }
    }
}
