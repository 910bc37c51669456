/*
 * Wraps a direct cost schedule item and its optional calculation result as a read-only view for
 * spread calculations, with escalation added onto the base figures. The constructor does the work
 * once. It copies the result's per-type totals and sums each resource's escalation over all its
 * dates. GetResourceTypeTotals then maps those sums onto resource types, and they are added to the
 * copy. The constructor also stores escalation split by the two resource-id lists and a second
 * copy of the totals without escalation, which the remaining members read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.Constants.CommonConstants;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class DirectCostScheduleItemForSpread : IScheduleItemForSpreadCalculations, IAccumulateResourceUsage
    {
        private readonly IDirectCostScheduleItem _entity;
        /// <summary>
        /// Stays empty unless an escalation result is supplied; the constructor then replaces it
        /// with per-type escalation sums.
        /// </summary>
        private readonly IDictionary<ResourceType, decimal?> _escalationResourceTypeTotals = new Dictionary<ResourceType, decimal?>();
        private readonly IDirectCostScheduleItemCalculationResult _result;
        /// <summary>
        /// Sum of all per-type escalation, later added into EstimatedTotal; zero when no escalation
        /// result was given.
        /// </summary>
        private readonly decimal _totalEscalationValue;

        public DirectCostScheduleItemForSpread(IDirectCostScheduleItem entity,
                                               IDirectCostScheduleItemCalculationResult result,
                                               IEscalationScheduleItemResult escalationResult,
                                               IDictionary<Guid, IResourceCalculationResultSummary> resourceResults,
                                               Guid[] resourceIdsWithSellRates,
                                               Guid[] resourceIdsWithoutSellRates)
        {
            // A null result is allowed and gives null per-type totals, but the entity is required
            // because every identity member reads it. Both this check and an id mismatch raise
            // NullReferenceException.
            if (entity == null)
            {
                throw new NullReferenceException($"A {nameof(IDirectCostScheduleItem)} Entity cannot be null");
            }
            if (result != null && entity.Id != result.Id)
            {
                throw new NullReferenceException($"Mismatched {nameof(IDirectCostScheduleItem)} entity and result objects provided");
            }
            _entity = entity;
            _result = result;
            // Working copy that will receive escalation, so the result's own dictionary is left
            // untouched. Without a result, it starts with every non-group type mapped to null.
            var resourceTypeTotals = _result == null
                                         ? NonGroupResourceTypes.ToDictionary(k => k, v => default(decimal?))
                                         : new Dictionary<ResourceType, decimal?>(_result.ResourceTypeTotals);
            var resourceUsage = _result == null ? new ResourceUsage() : new ResourceUsage(new[] { _result.ResourceUsage });

            if (escalationResult != null)
            {
                // Collapses each resource's per-date escalation into one figure: a resource with
                // 10 on one date and 5 on another becomes 15.
                var escalationByResourceId = escalationResult.ItemTotalResourceEscalationValues.ResourceValuesPerDatePerId
                                                             .ToDictionaryWithCapacity(i => i.Key, i => i.Value.Values.Sum());
                // An id in neither list counts only toward the full totals below, and an id in
                // both lists counts in both splits. With no escalation result, these two
                // properties keep their empty initial dictionaries.
                EscalationResourceTypeTotalsWithSellRates = GetResourceTypeTotals(escalationByResourceId.Where(r => resourceIdsWithSellRates.Contains(r.Key)).ToDictionaryWithCapacity(i => i.Key, i => i.Value), resourceResults);
                EscalationResourceTypeTotalsWithoutSellRates = GetResourceTypeTotals(escalationByResourceId.Where(r => resourceIdsWithoutSellRates.Contains(r.Key)).ToDictionaryWithCapacity(i => i.Key, i => i.Value), resourceResults);
                _escalationResourceTypeTotals = GetResourceTypeTotals(escalationByResourceId, resourceResults);
                _totalEscalationValue = _escalationResourceTypeTotals.Values.Sum(v => v.GetValueOrDefault());
                // Only the working copy gets escalation; the excluding-escalation totals below are
                // a separate dictionary, so this addition cannot reach them.
                resourceTypeTotals.AddResourceTypeValue(_escalationResourceTypeTotals);
            }
            ResourceTypeTotalsExcludingEscalation = _result == null
                                                        ? NonGroupResourceTypes.ToDictionary(k => k, v => default(decimal?))
                                                        : new Dictionary<ResourceType, decimal?>(_result.ResourceTypeTotals);
            ResourceTypeTotals = resourceTypeTotals;
            ResourceUsage = resourceUsage;
        }

        /// <summary>
        /// Starts from every non-group type set to null, then adds each resource's amount to its
        /// type. For example, two resources of one type with 15 and 5 give that type 20, while
        /// untouched types stay null. Ids absent from resourceResults are skipped, and a resource
        /// whose type is not a non-group key would make the indexer read throw.
        /// </summary>
        public IDictionary<ResourceType, decimal?> GetResourceTypeTotals(Dictionary<Guid, decimal> escalationByResourceId, IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
        {
            var typeTotals = NonGroupResourceTypes.ToDictionary(k => k, v => default(decimal?));

            escalationByResourceId.ForEach(kvp =>
                                           {
                                               if (!resourceResults.TryGetValue(kvp.Key, out var resource))
                                               {
                                                   return;
                                               }

                                               typeTotals[resource.ResourceType] = typeTotals[resource.ResourceType].GetValueOrDefault() + kvp.Value;
                                           });
            return typeTotals;
        }

        #region IScheduleItemForGridExport Members


        public Guid Id => _entity.Id;

        public Guid ParentId => _entity.ParentId;

        public Guid EffectiveParentId => _entity.EffectiveParentId;

        public bool IsRoot => _entity.IsRoot;

        public bool ExcludedFromProject => _entity.ExcludedFromProject;

        public bool IsIncluded => _entity.IsIncluded;
        /// <summary>
        /// False when no calculation result was supplied.
        /// </summary>
        public bool IsSummation => _result?.IsSummation ?? default;
        public bool IsContributingItem => _entity.IsContributingItem;
        public bool IsContributingFormula => _entity.IsContributingFormula;

        public int LineNumber => _entity.LineNumber;
        /// <summary>
        /// A missing quantity counts as 0, which also makes EstimatedRate 0.
        /// </summary>
        public decimal Quantity => _entity.Quantity.GetValueOrDefault();
        /// <summary>
        /// Lifted addition: with no result the sum is null and becomes 0 even if escalation exists.
        /// Otherwise, for example, 1,000 plus 50 escalation gives 1,050.
        /// </summary>
        public decimal EstimatedTotal => _result?.EstimatedTotal + _totalEscalationValue ?? 0;

        /// <summary>
        /// A zero quantity gives a rate of 0 instead of dividing; 1,050 over a quantity of 3 gives
        /// 350.
        /// </summary>
        public decimal EstimatedRate => Quantity.IsNotZero() ? EstimatedTotal/Quantity : 0;

        public Guid? ResourceId => _entity.ResourceId;

        public string Name => $"Direct Cost Item Line Number {LineNumber}";

        public string Formula => _entity.Formula;

        public CostScheduleItemMode Mode => _entity.Mode;

        public CostScheduleItemType ItemType => _entity.ItemType;

        public CostScheduleItemState ItemState => _entity.ItemState;
        public IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; }
        public IDictionary<ResourceType, decimal?> ResourceTypeTotalsExcludingEscalation { get; }
        public ResourceUsage ResourceUsage { get; }

        /// <summary>
        /// Rebuilt as a new dictionary on every access with any Group key dropped, so callers can
        /// change it without affecting ResourceTypeTotals.
        /// </summary>
        public IDictionary<ResourceType, decimal?> BaseResourceTypeTotals => ResourceTypeTotals.Where(kvp => kvp.Key != ResourceType.Group).ToDictionaryWithCapacity(k => k.Key, k=> k.Value);
        public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotals => _escalationResourceTypeTotals;

        #endregion
        public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithSellRates { get; } = new Dictionary<ResourceType, decimal?>();
        public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithoutSellRates { get; } = new Dictionary<ResourceType, decimal?>();

        public IDictionary<Guid, string> UserColumnValues => _entity.UserColumnValues;
        
        public CostScheduleItemWeighting ItemWeighting => _entity.ItemWeighting;
        public decimal? TotalPercentageAllocated => _entity.TotalPercentageAllocated;
        public IDictionary<Guid, decimal?> DirectCostScheduleAllocations => _entity.DirectCostScheduleAllocations;
    }
}
