/*
 * Finds where the take-off defines named on a check are still referenced by calculation results of
 * the direct and overhead cost schedules. Check loads each schedule's item calculation results and
 * gathers the cost estimate result ids they point to. It fetches those estimates through the two
 * query services and maps each schedule item id to its line number. Two helpers then scan item
 * results and estimate line results for take-off-scoped defines whose name is on the check's list.
 * Each match adds a readable description and the define name to the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Properties;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingreferenced
{
    /// <summary>
    /// Its only output is what Check adds to the collections of the check object it is given.
    /// </summary>
    public class
        EnsureTheyArentBeingUsedByCostScheduleItems :
            CheckHandlerBase,
            ICarryOutChecks<TakeOffDefinesAreBeingReferencedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        private readonly IDirectCostScheduleCalculationResultsRepository
            _directCostScheduleCalculationResultsRepository;

        private readonly IOverheadCostScheduleCalculationResultsRepository
            _overheadCostScheduleCalculationResultsRepository;

        private readonly IDirectCostEstimateCalculationResultsQueryDomainService
            _directCostEstimateCalculationResultsQueryDomainService;

        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService
            _overheadCostEstimateCalculationResultsQueryDomainService;

        public EnsureTheyArentBeingUsedByCostScheduleItems(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IDirectCostEstimateCalculationResultsQueryDomainService
                directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService
                overheadCostEstimateCalculationResultsQueryDomainService
        )
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _directCostEstimateCalculationResultsQueryDomainService =
                directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService =
                overheadCostEstimateCalculationResultsQueryDomainService;
        }

        public void Check(TakeOffDefinesAreBeingReferencedCheck check)
        {
            var directCostScheduleCalculationResults =
                _directCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId).ItemsById;

            var overheadCostScheduleCalculationResults =
                _overheadCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId).ItemsById;

            // Ids from both schedules are merged into one set so each estimate id appears once.
            // The same set goes to both query services, and each service returns its own id-keyed
            // map of estimate results.
            var costEstimateCalculationResultIds = directCostScheduleCalculationResults.Values
                .Select(i => i.CostEstimateCalculationResultId)
                .Union(overheadCostScheduleCalculationResults.Values.Select(i => i.CostEstimateCalculationResultId))
                .ToHashSet();

            var directCostEstimateCalculationResults =
                _directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(
                    check.ProjectId, costEstimateCalculationResultIds
                );

            var overheadCostEstimateCalculationResults =
                _overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(
                    check.ProjectId, costEstimateCalculationResultIds
                );

            // The helpers look an item result's Id up in these maps to print its line number, so
            // item result ids are expected to match schedule item ids.
            var directCostScheduleItemLineNumbersById =
                _directCostScheduleRepository.GetForRead(check.ProjectId)
                    .ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);

            var overheadCostScheduleItemLineNumbersById =
                _overheadCostScheduleRepository.GetForRead(check.ProjectId)
                    .ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);
			
            // The four scans run in this order: direct items, direct estimate lines, overhead
            // items, overhead estimate lines. Descriptions are added in that order.
            CheckForUsageOnScheduleItem(check, directCostScheduleCalculationResults.Values.ToArray(),
                directCostScheduleItemLineNumbersById, check.DefineNames,
                Resources.DirectCostSchedule);

            CheckForUsageOnCostEstimate(check, directCostScheduleCalculationResults.Values.ToArray(),
                directCostScheduleItemLineNumbersById,
                directCostEstimateCalculationResults, check.DefineNames,
                Resources.DirectCostSchedule);

            // Each schedule is paired with its own line-number map and estimate results, so
            // swapping them would label matches with the wrong schedule's lines.
            CheckForUsageOnScheduleItem(check, overheadCostScheduleCalculationResults.Values.ToArray(),
                overheadCostScheduleItemLineNumbersById, check.DefineNames,
                Resources.OverheadCostSchedule);

            CheckForUsageOnCostEstimate(check, overheadCostScheduleCalculationResults.Values.ToArray(),
                overheadCostScheduleItemLineNumbersById,
                overheadCostEstimateCalculationResults, check.DefineNames,
                Resources.OverheadCostSchedule);
        }

        /// <summary>
        /// Reports defines referenced directly on item results. The outer filter keeps only results
        /// with at least one matching define, and the inner loop reports every matching define on
        /// each of them. A name referenced on three items therefore yields three descriptions and
        /// three additions to DefineNamesBeingReferenced.
        /// </summary>
        private static void CheckForUsageOnScheduleItem<TCostScheduleItemResultType>(
            TakeOffDefinesAreBeingReferencedCheck check, TCostScheduleItemResultType[] results,
            IDictionary<Guid, int> itemLineNumbersById, IEnumerable<string> defineNamesToCheck, string scheduleName
        ) where TCostScheduleItemResultType : ICostScheduleItemCalculationResult
        {
            // A define matches only when its scope is TakeOffDefine and its name is in the list to
            // check; other scopes with the same name are ignored.
            foreach (var r in results.Where(r =>
                         r.ReferencedDefines.Values.Any(d =>
                             d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
                foreach (var d in
                         r.ReferencedDefines.Values.Where(d =>
                             d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))
                {
                    check.ReferenceDescriptions.Add(
                            "{0} - Referenced on {1} Line: {2}"
                                .FormatWith(
                                    d.Name, scheduleName, itemLineNumbersById.GetValueOrDefault(r.Id)
                                )
                    );

                    check.DefineNamesBeingReferenced.Add(d.Name);
                }
        }

        /// <summary>
        /// Reports defines referenced on the lines of an item's cost estimate rather than on the
        /// item itself. Only item results whose estimate is present in the map and has a line with
        /// a matching define are kept. The ContainsKey test also keeps the later indexer from
        /// throwing for estimates the query service did not return. Each matching define on each
        /// matching line is reported with both the schedule line and the estimate line number.
        /// </summary>
        private static void CheckForUsageOnCostEstimate(TakeOffDefinesAreBeingReferencedCheck check,
            IEnumerable<ICostScheduleItemCalculationResult> results,
            IDictionary<Guid, int> itemLineNumbersById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResultsById,
            IEnumerable<string> defineNamesToCheck, string scheduleName)
        {
            foreach (var r in results.Where(r =>
                         costEstimateCalculationResultsById.ContainsKey(r.CostEstimateCalculationResultId) &&
                         costEstimateCalculationResultsById[r.CostEstimateCalculationResultId].LineResults.Any(l =>
                             l.ReferencedDefines.Values.Any(d =>
                                 d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
                     .ToArray())
                foreach (var l in costEstimateCalculationResultsById[r.CostEstimateCalculationResultId]
                             .LineResults
                             .Where(l => l.ReferencedDefines.Values.Any(d =>
                                 d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))).ToArray())
                foreach (var d in l.ReferencedDefines.Where(x =>
                             x.Value.Scope == DefinedValueType.TakeOffDefine &&
                             defineNamesToCheck.Contains(x.Value.Name)))
                {
                    check.ReferenceDescriptions.Add(
                            string.Format(
                                "{0} - Referenced on {1} Line: {2} Cost Estimate Line: {3}",
                                d.Value.Name, scheduleName, itemLineNumbersById.GetValueOrDefault(r.Id),
                                l.LineNumber
                            )
                    );

                    // A name referenced both on an item and on its estimate lines is added here as
                    // well as by the item-level helper.
                    check.DefineNamesBeingReferenced.Add(d.Value.Name);
                }
        }
    }
}
