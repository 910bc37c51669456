/*
 * Decides which direct and overhead cost schedule items a COINS export check should look at for a
 * project. TryGetCostScheduleItems loads each schedule's items and calculation results from its
 * repositories, then FilterCostScheduleItems keeps the items to validate. An item is kept only if
 * it passes ValidCoinsExportCostScheduleItemsFilter and is not effectively excluded by its
 * calculation result. When child items are not requested, only roots are kept. Derived checks
 * implement Check, call TryGetCostScheduleItems first and validate the two keyed lists it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CoinsExport.Filters;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public abstract class CheckCostScheduleItemsBase : CheckHandlerBase, ICarryOutChecks<CanExportToCoinsCheck>
    {
        /// <summary>
        /// The four repositories are set once by the constructor and are only read afterwards, one
        /// pair per cost schedule type.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;

        protected CheckCostScheduleItemsBase(IDirectCostScheduleRepository directCostScheduleRepository, 
                                             IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, 
                                             IOverheadCostScheduleRepository overheadCostScheduleRepository, 
                                             IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        }

        /// <summary>
        /// This is the entry point for each concrete check, which adds its findings to the check it
        /// is given.
        /// </summary>
        public abstract void Check(CanExportToCoinsCheck check);

        /// <summary>
        /// The out dictionary always has both the DirectCostSchedule and OverheadCostSchedule keys
        /// when this returns true, so callers can index either without a lookup guard. It stays
        /// null when false is returned.
        /// </summary>
        protected bool TryGetCostScheduleItems(Guid projectId, bool includeChildItems, out Dictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems)
        {
            scheduleItems = null;

            // Both schedules are loaded and filtered before the emptiness test, so every call hits
            // all four repositories.
            var itemsByCostScheduleType = new Dictionary<CostScheduleType, IEnumerable<ICostScheduleItem>>
            {
                { CostScheduleType.DirectCostSchedule, GetDirectCostScheduleItems(projectId, includeChildItems) },
                { CostScheduleType.OverheadCostSchedule, GetOverheadCostScheduleItems(projectId, includeChildItems) }
            };
            // The method fails only when both filtered lists are empty according to None(). One
            // empty schedule alongside a non-empty one still succeeds, and callers get an empty
            // list for that key.
            if (itemsByCostScheduleType[CostScheduleType.DirectCostSchedule].None() && itemsByCostScheduleType[CostScheduleType.OverheadCostSchedule].None())
            {
                return false;
            }

            scheduleItems = itemsByCostScheduleType;
            return true;
        }

        private static IEnumerable<TCostScheduleItemType> FilterCostScheduleItems<TCostScheduleItemType, TCostScheduleResultItemType>(IEnumerable<TCostScheduleItemType> costScheduleItems, 
                                                                                                                                     IDictionary<Guid, TCostScheduleResultItemType> calculationResults, 
                                                                                                                                     bool includeChildItems) 
            where TCostScheduleItemType : ICostScheduleItem
            where TCostScheduleResultItemType : ICostScheduleItemCalculationResult
        {

            // All schedule items have to be valid to be exportable to COINS
            return ValidCoinsExportCostScheduleItemsFilter.Filter(costScheduleItems).Where(
                // Must not be effectively excluded
                costScheduleItem => !IsEffectivelyExcluded(costScheduleItem, calculationResults) &&

                                    // Must be a root or a child must be included in the export
                                    (includeChildItems || costScheduleItem.IsRoot)).OrderBy(costScheduleItem => costScheduleItem.LineNumber).ToArray();
        }

        /// <summary>
        /// Results are keyed by item Id, so each item is matched to its own calculation result
        /// during filtering.
        /// </summary>
        private IEnumerable<ICostScheduleItem> GetDirectCostScheduleItems(Guid projectId, bool includeChildItems)
        {
            var calculationResults = GetDirectCostScheduleItemCalculationResults(projectId);
            var items = _directCostScheduleRepository.GetForRead(projectId, true).ItemsById.Values;

            return FilterCostScheduleItems(items, calculationResults, includeChildItems);
        }

        private IDictionary<Guid, IDirectCostScheduleItemCalculationResult> GetDirectCostScheduleItemCalculationResults(Guid projectId)
        {
            return _directCostScheduleCalculationResultsRepository.GetForRead(projectId, true).ItemsById;
        }

        private IEnumerable<ICostScheduleItem> GetOverheadCostScheduleItems(Guid projectId, bool includeChildItems)
        {
            var calculationResults = GetOverheadCostScheduleItemCalculationResults(projectId);
            var items = _overheadCostScheduleRepository.GetForRead(projectId, true).ItemsById.Values;

            return FilterCostScheduleItems(items, calculationResults, includeChildItems);
        }

        private IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> GetOverheadCostScheduleItemCalculationResults(Guid projectId)
        {
            return _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId, true).ItemsById;
        }

        /// <summary>
        /// An item with no calculation result for its Id is treated as not excluded, so it stays in
        /// the export set. It is dropped only when a result exists and its IsEffectivelyExcluded
        /// flag is set.
        /// </summary>
        private static bool IsEffectivelyExcluded<TCostScheduleItemType, TCostScheduleResultItemType>(TCostScheduleItemType costScheduleItem, IDictionary<Guid, TCostScheduleResultItemType> calculationResults)
            where TCostScheduleItemType : ICostScheduleItem
            where TCostScheduleResultItemType : ICostScheduleItemCalculationResult
        {
            // A missing key yields null here rather than throwing.
            var calculationResult = calculationResults.GetValueOrDefault(costScheduleItem.Id);
            return calculationResult != null && calculationResult.IsEffectivelyExcluded;
        }
    }
}
