/*
 * Finds where any of the check's global define names are used in a project's direct cost schedule.
 * A name counts if it appears in a schedule item's own calculated references or in a line of the
 * cost estimate attached to that item. Check loads the schedule results, the estimate results they
 * point to and the schedule line numbers, then passes them to two static scans. The scans append
 * each location to ReferenceDescriptions and the matching name to DefineNamesBeingReferenced, so
 * the check object is both input and output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByDirectCostSchedule : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;

        public EnsureTheyArentBeingUsedByDirectCostSchedule(IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
        }

        /// <summary>
        /// All three reads are scoped to check.ProjectId, and estimate results are requested only
        /// for ids the schedule results point at.
        /// </summary>
        public void Check(AreBeingReferencedCheck check)
        {
            var results = _directCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId, false);
            var defineNamesToCheck = check.DefineNames;
            // A set, so an estimate shared by several schedule items is requested once.
            var costEstimateCalculationResultIds = results.ItemsById.Values.Select(r => r.CostEstimateCalculationResultId).ToHashSet();
            var estimateResultsById = _directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(check.ProjectId, costEstimateCalculationResultIds, false);
            // Line numbers come from the schedule entity rather than the results and are looked up
            // by a result item's Id, so this relies on those ids matching.
            var directItemLineNumberById = _directCostScheduleRepository.GetForRead(check.ProjectId, false).ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);

            // Schedule-level references are recorded before estimate-level ones, which fixes the
            // order of entries in ReferenceDescriptions.
            CheckCostSchedule(check, results, directItemLineNumberById, defineNamesToCheck);
            CheckCostEstimates(check, results, directItemLineNumberById, estimateResultsById, defineNamesToCheck);
        }
        private static void CheckCostEstimates(AreBeingReferencedCheck check, DirectCostScheduleCalculationResults results, IDictionary<Guid, int> directItemLineNumberById, IDictionary<Guid, ICostEstimateCalculationResult> estimateResultsById, string[] defineNamesToCheck)
        {
            // Keeps only items whose estimate lookup yields a non-null result whose line results
            // pass the IsNullOrEmpty test and include a line referencing a wanted global define;
            // items whose estimate was not fetched are skipped.
            foreach (var csiResult in results.ItemsById.Values.Where(r => estimateResultsById.GetValueOrDefault(r.CostEstimateCalculationResultId) is { } a && !a.LineResults.IsNullOrEmpty() && a.LineResults.Any(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(d.Name)))).ToArray())
            {
                var estimateResult = estimateResultsById[csiResult.CostEstimateCalculationResultId];

                // The define filter is applied again per line, so only lines that reference a
                // wanted define are reported.
                foreach (var lResult in estimateResult.LineResults.Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(d.Name))).ToArray())
                {
                    // Matching uses the define's Scope and Name, not the dictionary key, so a
                    // non-global define with a wanted name is ignored.
                    foreach (var defineByName in lResult.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.GlobalDefine).Where(source => defineNamesToCheck.Contains(source.Value.Name)).ToArray())
                    {
                        check.ReferenceDescriptions.Add($"Direct Cost Schedule Line: {directItemLineNumberById.GetValueOrDefault(csiResult.Id)}, CostEstimate Line: {lResult.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(defineByName.Value.Name);
                    }
                }
            }
        }

        /// <summary>
        /// A define used on several schedule lines, or several times on one line, is added once per
        /// match, so names can repeat.
        /// </summary>
        private static void CheckCostSchedule(AreBeingReferencedCheck check, DirectCostScheduleCalculationResults results, IDictionary<System.Guid, int> directItemLineNumberById, string[] defineNamesToCheck)
        {
            foreach (var csiResult in results.ItemsById.Values.Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(d.Name))))
            {
                foreach (var defineByName in csiResult.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.GlobalDefine).Where(source => defineNamesToCheck.Contains(source.Value.Name)))
                {
                    check.ReferenceDescriptions.Add($"Direct Cost Schedule Line: {directItemLineNumberById.GetValueOrDefault(csiResult.Id)}");
                    check.DefineNamesBeingReferenced.Add(defineByName.Value.Name);
                }
            }
        }
    }
}
