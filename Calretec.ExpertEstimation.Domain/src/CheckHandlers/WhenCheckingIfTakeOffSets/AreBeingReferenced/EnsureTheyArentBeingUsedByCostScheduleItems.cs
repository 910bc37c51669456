/*
 * Finds where take-off defines from the selected take-off sets are referenced in a project's
 * direct and overhead cost schedules. Check first collects the define names of the take-off sets
 * named on the check. It then loads the schedule calculation results, the cost estimate results
 * they point at, and the schedule line numbers. Two static helpers scan both the schedule items
 * and their cost estimate lines. Matches are added as text to the check's ReferenceDescriptions
 * and DefineNamesBeingReferenced rather than thrown, so the caller decides what a non-empty result
 * means.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingReferenced
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Checks.TakeOffSets;
    using Entities.CostSchedule;
    using Extensions;
    using FactHandlers;
    using Interfaces;
    using Calretec.ExpertEstimation.Interfaces;
    using Properties;
    using Repositories;
    using Services.Query;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// Registered as an ICarryOutChecks handler for TakeOffSetsAreBeingReferencedCheck, and only
    /// adds findings to the check it is given.
    /// </summary>
    public class EnsureTheyArentBeingUsedByCostScheduleItems : CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        /// <summary>
        /// Each schedule kind has its own item repository, calculation results repository and
        /// estimate query service, so the same lookups run once per kind.
        /// </summary>
        private readonly IDirectCostScheduleCalculationResultsRepository     _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository   _overheadCostScheduleCalculationResultsRepository;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        /// <summary>
        /// Only stores the dependencies; no project data is read until Check runs.
        /// </summary>
        public EnsureTheyArentBeingUsedByCostScheduleItems(IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository, ITakeOffSetRepository takeOffSetRepository, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository, IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService, IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService)
        {
            _directCostScheduleRepository                 = directCostScheduleRepository;
            _overheadCostScheduleRepository               = overheadCostScheduleRepository;
            _takeOffSetRepository                         = takeOffSetRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Keeps only take-off sets whose ids are on the check, then flattens their define
            // lists into names. Duplicate names are kept. If no id matches, the array is empty and
            // nothing can be recorded.
            var defineNamesToCheck = _takeOffSetRepository.GetForRead(check.ProjectId).Items.Where(t => check.TakeOffSetIds.Contains(t.Id)).SelectMany(tos => tos.TakeOffDefineList.Items.Select(d => d.Name)).ToArray();

            // Both schedule kinds are cast to ICostScheduleItemCalculationResult, so the same
            // helpers can scan either one.
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId).ItemsById.Values.Cast<ICostScheduleItemCalculationResult>().ToArray();
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId).ItemsById.Values.Cast<ICostScheduleItemCalculationResult>().ToArray();

            // Union removes duplicate estimate ids across the two schedules. Both query services
            // get this combined set, so each may be asked for ids that belong to the other kind.
            // The ContainsKey filter in CheckForUsageOnCostEstimate skips results whose id was not
            // returned.
            var costEstimateResultIds = directCostScheduleCalculationResults.Select(i => i.CostEstimateCalculationResultId).Union(overheadCostScheduleCalculationResults.Select(i => i.CostEstimateCalculationResultId)).ToHashSet();

            var directCostEstimateCalculationResultsById = _directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(check.ProjectId, costEstimateResultIds);
            var overheadCostEstimateCalculationResultsById = _overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(check.ProjectId, costEstimateResultIds);

            // Maps schedule item id to line number, so results, which carry only ids, can be
            // reported by the line a user sees.
            var directCostScheduleItemLineNumbersById = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);
            var overheadCostScheduleItemLineNumbersById = _overheadCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);

            // Direct schedule findings are added before overhead ones, and item-level findings
            // before cost-estimate-line findings, which sets the order of ReferenceDescriptions.
            CheckForUsageOnScheduleItem(check, directCostScheduleCalculationResults, directCostScheduleItemLineNumbersById, defineNamesToCheck, Resources.DirectCostSchedule);
            CheckForUsageOnCostEstimate(check, directCostScheduleCalculationResults, directCostScheduleItemLineNumbersById, directCostEstimateCalculationResultsById, defineNamesToCheck, Resources.DirectCostSchedule);

            CheckForUsageOnScheduleItem(check, overheadCostScheduleCalculationResults, overheadCostScheduleItemLineNumbersById, defineNamesToCheck, Resources.OverheadCostSchedule);
            CheckForUsageOnCostEstimate(check, overheadCostScheduleCalculationResults, overheadCostScheduleItemLineNumbersById, overheadCostEstimateCalculationResultsById, defineNamesToCheck, Resources.OverheadCostSchedule);
        }

        /// <summary>
        /// Records defines that a schedule item's own calculation result references directly. A
        /// define counts only if its scope is TakeOffDefine and its name is in defineNamesToCheck.
        /// A define with the same name but another scope is ignored.
        /// </summary>
        private static void CheckForUsageOnScheduleItem(TakeOffSetsAreBeingReferencedCheck check, IEnumerable<ICostScheduleItemCalculationResult> results, IDictionary<Guid, int> itemLineNumbersById, IEnumerable<string> defineNamesToCheck, string scheduleName)
        {
            foreach (var result in results.Where(r => r.ReferencedDefines.Values.Any(d => d.Scope == Enums.DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
            {
                foreach (var define in result.ReferencedDefines.Values.Where(d => d.Scope == Enums.DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))
                {
                    check.ReferenceDescriptions.Add($"{define.Name} - Referenced on {scheduleName} Line: {itemLineNumbersById.GetValueOrDefault(result.Id)}");
                    check.DefineNamesBeingReferenced.Add(define.Name);
                }
            }
        }

        /// <summary>
        /// Records defines referenced by the cost estimate lines behind each schedule item. A
        /// result is scanned only if its estimate result was found and at least one line holds a
        /// matching TakeOffDefine. Then one entry is added per matching define on each such line.
        /// </summary>
        private static void CheckForUsageOnCostEstimate(TakeOffSetsAreBeingReferencedCheck check, IEnumerable<ICostScheduleItemCalculationResult> results, IDictionary<Guid, int> itemLineNumbersById, IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById, IEnumerable<string> defineNamesToCheck, string scheduleName)
        {
            // The ContainsKey test comes before the indexer so that ids the query service did not
            // return are skipped and do not throw.
            foreach (var result in results.Where(r => costEstimateCalculationResultsById.ContainsKey(r.CostEstimateCalculationResultId) && costEstimateCalculationResultsById[r.CostEstimateCalculationResultId].LineResults.Any(l => l.ReferencedDefines.Values.Any(d => d.Scope == Enums.DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))).ToArray())
            {
                var lines = costEstimateCalculationResultsById[result.CostEstimateCalculationResultId].LineResults;
                foreach (var line in lines.Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == Enums.DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))).ToArray())
                {
                    // Unlike the other loops, this one enumerates the dictionary's key/value
                    // pairs, so the define is read through .Value.
                    foreach (var define in line.ReferencedDefines.Where(x => x.Value.Scope == Enums.DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add($"{define.Value.Name} - Referenced on {scheduleName} Line: {itemLineNumbersById.GetValueOrDefault(result.Id)} Cost Estimate Line: {line.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(define.Value.Name);
                    }
                }
            }
        }
    }
}
