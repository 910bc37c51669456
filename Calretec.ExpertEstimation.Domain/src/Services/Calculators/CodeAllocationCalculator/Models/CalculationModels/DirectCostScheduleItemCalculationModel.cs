/*
 * Wraps a direct cost schedule item with its optional calculation result and optional escalation
 * result, giving code allocation one read model over all three. The constructor does the merging
 * once: it copies the result's per-resource-type totals, adds the escalation per resource type
 * into that copy, and builds fresh resource usage objects, so later reads do no further work.
 * Entity fields pass straight through, while members backed by the result fall back to neutral
 * values when no result is supplied. Escalation is exposed three ways: as a grand total inside
 * EstimatedTotal, per resource, and per resource type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels
{
    public class DirectCostScheduleItemCalculationModel : IDirectCostScheduleItemCalculationModelCalculationModel
    {
        private readonly IDirectCostScheduleItem _entity;
        private readonly IDirectCostScheduleItemCalculationResult _result;
        private readonly IEscalationScheduleItemResult _escalationResult;

        /// <summary>
        /// Starts with every non-group resource type mapped to null, so
        /// GetResourceTypeEscalationValue gives zero for any type when there is no escalation
        /// result; the constructor replaces it with the computed per-type map otherwise.
        /// </summary>
        private IDictionary<ResourceType, decimal?> _escalationValuePerResourceType = CommonConstants.NonGroupResourceTypes
                                                                                                    .ToDictionaryWithCapacity(k => k, _ => default(decimal?));

        public DirectCostScheduleItemCalculationModel(IDirectCostScheduleItem entity,
                                                      IDirectCostScheduleItemCalculationResult result,
                                                      IEscalationScheduleItemResult escalationResult,
                                                      IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
        {
            _entity = entity;
            _result = result;
            _escalationResult = escalationResult;
            // Copying the result's dictionary means the escalation added below changes only this
            // model's totals and leaves the result's own dictionary as it was; without a result
            // each non-group type starts at null.
            var resourceTypeTotals = _result is null
                                         ? CommonConstants.NonGroupResourceTypes
                                                          .ToDictionaryWithCapacity(k => k, _ => default(decimal?))
                                         : new Dictionary<ResourceType, decimal?>(_result.ResourceTypeTotals);
            var resourceUsage = _result is null
                                    ? new ResourceUsage()
                                    : new ResourceUsage(new[] { _result.ResourceUsage }, decimal.One);
            // Checks the result's cost estimate usage as well, so a result that lacks it still
            // yields an empty usage instead of a wrapper built around null.
            var costEstimateResourceUsage = _result?.CostEstimateResourceUsage is null
                                                ? new ResourceUsage()
                                                : new ResourceUsage(new[] { _result.CostEstimateResourceUsage }, decimal.One);

            // The per-type escalation map is computed once from the item's per-resource escalation
            // values and resourceResults; the same map is added into the totals and kept for
            // GetResourceTypeEscalationValue.
            if (escalationResult is not null)
            {
                var escalationValuePerResourceType = escalationResult.ItemTotalResourceEscalationValues
                                                                     .GetResourceTypeTotals(resourceResults);
                resourceTypeTotals.AddResourceTypeValue(escalationValuePerResourceType);

                _escalationValuePerResourceType = escalationValuePerResourceType;
            }

            ResourceTypeTotals = resourceTypeTotals;
            ResourceUsage = resourceUsage;
            CostEstimateResourceUsage = costEstimateResourceUsage;
        }

        public bool HasResultData => _result is not null;

        public bool HasEscalationData => _escalationResult is not null;

        public Guid Id => _entity.Id;

        public Guid ParentId => _entity.ParentId;

        public Guid? ResourceId => _entity.ResourceId;

        public Guid CostEstimateId => _entity.CostEstimateId;

        public Guid CostEstimateCalculationResultId => _result?.CostEstimateCalculationResultId ?? Guid.Empty;

        public int LineNumber => _entity.LineNumber;

        public decimal? Quantity => _entity.Quantity;

        public decimal? EstimatedQuantity => _entity.EstimatedQuantity;

        public CostScheduleItemMode Mode => _entity.Mode;

        public bool IsRoot => _entity.IsRoot;

        public Guid EffectiveParentId => _entity.EffectiveParentId;

        /// <summary>
        /// Without a result the item counts as excluded and, on the next line, as not a summation.
        /// </summary>
        public bool IsEffectivelyExcluded => _result?.IsEffectivelyExcluded ?? true;

        public bool IsSummation => _result?.IsSummation ?? false;

        public bool IsHidden => _entity.IsHidden;

        //****
        //
        // NOTE: intentionally omit the Budget and Cost Estimate totals of the Escalation values from the EstimatedTotal
        // for the sake of calculating profitability on a line item
        //
        //****
        public decimal? EstimatedTotal => GetEstimatedTotal() + GetEscalationTotal();

        public decimal? CostEstimateEstimatedTotal => _result?.CostEstimateEstimatedTotal;

        public decimal? EstimatedTotalExcludingResourcesWithSellRates =>
            _result?.EstimatedTotalExcludingResourcesWithSellRates;

        public decimal? CostEstimateTotalExcludingResourcesWithSellRates =>
            _result?.CostEstimateTotalExcludingResourcesWithSellRates;

        public CostScheduleItemType ItemType => _entity.ItemType;

        public IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; }

        public ResourceUsage ResourceUsage { get; }

        public ResourceUsage CostEstimateResourceUsage { get; }
        
        public MatrixItemIdentifier MatrixItemIdentifier => _entity.MatrixItemIdentifier;

        /// <summary>
        /// Sums every per-date escalation value for one resource, so values of 100 and 50 on two
        /// dates give 150. A null or empty id, no escalation data, or a resource with no entry
        /// gives zero.
        /// </summary>
        public decimal GetResourceEscalationValue(Guid? resourceId)
        {
            if(resourceId is null || resourceId == Guid.Empty || _escalationResult?.ItemTotalResourceEscalationValues?.ResourceValuesPerDatePerId is null)
                return decimal.Zero;
           
            var valuesPerDate = _escalationResult.ItemTotalResourceEscalationValues.ResourceValuesPerDatePerId.GetValueOrDefault(resourceId.Value);

            return valuesPerDate is null ? decimal.Zero : valuesPerDate.Values.Sum();
        }

        public decimal GetResourceTypeEscalationValue(ResourceType type) => _escalationValuePerResourceType.GetValueOrDefault(type) ?? decimal.Zero;

        /// <summary>
        /// Contributing items use quantity times the result's rate, other types the result's own
        /// total; a null on either side of the product gives zero. For example quantity 4 at rate
        /// 2.5 gives 10, and with escalation of 3 EstimatedTotal becomes 13.
        /// </summary>
        private decimal GetEstimatedTotal() => _entity.ItemType == CostScheduleItemType.Contributing
                                                   ? _entity.Quantity * _result.EstimatedRate ??
                                                     decimal.Zero
                                                   : _result.EstimatedTotal ?? decimal.Zero;

        /// <summary>
        /// Adds every per-date value of every resource in the escalation result, giving zero when
        /// any link in the chain is null.
        /// </summary>
        private decimal GetEscalationTotal() => _escalationResult
                                                   ?.ItemTotalResourceEscalationValues
                                                   ?.ResourceValuesPerDatePerId
                                                   ?.SelectMany(kvp => kvp.Value.Values)
                                                   .Sum() ?? decimal.Zero;
    }
}
