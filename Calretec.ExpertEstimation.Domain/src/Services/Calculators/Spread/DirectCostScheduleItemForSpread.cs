/*
 * Wraps one direct cost schedule item entity and its optional calculation result in a read-only
 * view for spread calculations, folding per-resource escalation into resource-type totals and the
 * estimated total. The constructor does all the aggregation once. It sums each resource's
 * escalation over its dates, groups those sums by resource type through GetResourceTypeTotals, and
 * merges them into a copy of the result's totals. Most properties pass straight through to the
 * entity or the result. The six Receives flags can be replaced through OverrideReceivesFromPool.
 * When no result is supplied, totals start as null for each non-group type, and result-backed
 * values fall back to zero, null, false or excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using IFormula = Calretec.ExpertEstimation.Calculations.ExpressionLanguage.IFormula<Calretec.ExpertEstimation.Domain.CalculationContexts.DirectCostScheduleItemCalculationContext>;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;

public class DirectCostScheduleItemForSpread : IDirectScheduleItemForSpreadCalculations
{
    private readonly IDirectCostScheduleItem _entity;
    private readonly IDirectCostScheduleItemCalculationResult _result;
    /// <summary>
    /// Sum of escalation across all resource types. It stays zero when no escalation result is
    /// given, and it is added into EstimatedTotal.
    /// </summary>
    private readonly decimal _totalEscalationValue;

    /// <summary>
    /// Each override stays null until OverrideReceivesFromPool is called, and null means the
    /// entity's own flag is used.
    /// </summary>
    private bool? _overrideReceivesOverheadSpread;
    private bool? _overrideReceivesMarginSpread;
    private bool? _overrideReceivesPreAdjustmentSpread;
    private bool? _overrideReceivesPostAdjustmentSpread;
    private bool? _overrideReceivesRiskAndOpportunitiesSpread;
    private bool? _overrideReceivesHiddenItemSpread;

    /// <summary>
    /// Escalation grouped by resource type over every escalated resource. It stays empty when no
    /// escalation result is given.
    /// </summary>
    private readonly IDictionary<ResourceType, decimal?> _escalationResourceTypeTotals = new Dictionary<ResourceType, decimal?>();

    /// <summary>
    /// Stays empty without an escalation result. Otherwise it holds only escalation from resources
    /// listed in resourceIdsWithSellRates.
    /// </summary>
    public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithSellRates { get; } = new Dictionary<ResourceType, decimal?>();

    public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotalsWithoutSellRates { get; } =
        new Dictionary<ResourceType, decimal?>();

    public DirectCostScheduleItemForSpread(IDirectCostScheduleItem entity, IDirectCostScheduleItemCalculationResult result,
        IEscalationScheduleItemResult escalationResult, IDictionary<Guid, IResourceCalculationResultSummary> resourceResults,
        Guid[] resourceIdsWithSellRates, Guid[] resourceIdsWithoutSellRates)
    {
        // A null entity is rejected. A null result is allowed, but a non-null one must carry the
        // same Id as the entity.
        if (entity == null) throw new NullReferenceException("A Direct Cost Schedule Item Entity cannot be null");
        if (result != null && entity.Id != result.Id)
            throw new NullReferenceException("Mismatched Direct Cost Schedule Item entity and result objects provided");

        _entity = entity;
        _result = result;

        // A new dictionary is built from the result's totals, so merging escalation below changes
        // this copy and not the result's own dictionary.
        var resourceTypeTotals = _result == null ? CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)null) : new Dictionary<ResourceType, decimal?>(_result.ResourceTypeTotals);
        var resourceUsage = _result == null ? new ResourceUsage() : new ResourceUsage(new[] { _result.ResourceUsage }, decimal.One);
        var costEstimateResourceUsage = _result == null ? new ResourceUsage() : new ResourceUsage(new[] { _result.CostEstimateResourceUsage }, decimal.One);

        if (escalationResult != null)
        {
            // Collapses each resource's per-date escalation into one figure; for example, 10 on
            // one date and 15 on another gives 25.
            var escalationByResourceId = escalationResult.ItemTotalResourceEscalationValues.ResourceValuesPerDatePerId
                .ToDictionaryWithCapacity(i => i.Key, i => i.Value.Values.Sum());
            // A resource id in neither list lands in neither split but still counts in the overall
            // escalation totals computed below.
            EscalationResourceTypeTotalsWithSellRates = GetResourceTypeTotals(
                escalationByResourceId.Where(r => resourceIdsWithSellRates.Contains(r.Key)).ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                resourceResults);
            
            EscalationResourceTypeTotalsWithoutSellRates = GetResourceTypeTotals(
                escalationByResourceId.Where(r => resourceIdsWithoutSellRates.Contains(r.Key)).ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                resourceResults);


            _escalationResourceTypeTotals = GetResourceTypeTotals(escalationByResourceId, resourceResults);
            // Null type totals count as zero; for example, Labour 25, Plant 5 and all others null
            // gives 30.
            _totalEscalationValue = _escalationResourceTypeTotals.Values.Sum(v => v.GetValueOrDefault());

            resourceTypeTotals.AddResourceTypeValue(_escalationResourceTypeTotals);
        }

        // Rebuilt from the result rather than taken from the working copy, so these totals carry
        // no escalation.
        ResourceTypeTotalsExcludingEscalation = _result == null
            ? CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)null)
            : new Dictionary<ResourceType, decimal?>(_result.ResourceTypeTotals);
        ResourceTypeTotals = resourceTypeTotals;

        ResourceUsage = resourceUsage;
        CostEstimateResourceUsage = costEstimateResourceUsage;
    }


    /// <summary>
    /// Sets all six overrides together. Nothing here clears them, so after this call the entity's
    /// flags are ignored for the life of this object.
    /// </summary>
    public void OverrideReceivesFromPool(bool receivesOverhead, bool receivesMargin, bool receivesPreAdjustment, bool receivesPostAdjustment,
        bool receivesRiskAndOpportunities, bool receivesHiddden)
    {
        _overrideReceivesOverheadSpread = receivesOverhead;
        _overrideReceivesMarginSpread = receivesMargin;
        _overrideReceivesPreAdjustmentSpread = receivesPreAdjustment;
        _overrideReceivesPostAdjustmentSpread = receivesPostAdjustment;
        _overrideReceivesRiskAndOpportunitiesSpread = receivesRiskAndOpportunities;
        _overrideReceivesHiddenItemSpread = receivesHiddden;
    }

    /// <summary>
    /// Every non-group type starts as null and stays null when no resource adds to it, so null
    /// means no contribution rather than zero. Ids missing from resourceResults are skipped. For
    /// example, two Labour resources with 10 and 20 give Labour 30.
    /// </summary>
    public IDictionary<ResourceType, decimal?> GetResourceTypeTotals(Dictionary<Guid, decimal> escalationByResourceId,
        IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
    {
        var typeTotals = CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)null);

        escalationByResourceId.ForEach(kvp =>
        {
            if (!resourceResults.TryGetValue(kvp.Key, out var resource)) return;
            typeTotals[resource.ResourceType] = typeTotals[resource.ResourceType].GetValueOrDefault() + kvp.Value;
        });
        return typeTotals;
    }


    public Guid Id => _entity.Id;

    public Guid ParentId => _entity.ParentId;

    public Guid EffectiveParentId => _entity.EffectiveParentId;

    public bool IsHidden => _entity.IsHidden;

    /// <summary>
    /// A set override takes precedence over the entity flag, and the same rule applies to the five
    /// flags below.
    /// </summary>
    public bool ReceivesOverheadSpread => _overrideReceivesOverheadSpread ?? _entity.ReceivesOverheadSpread;

    public bool ReceivesMarginSpread => _overrideReceivesMarginSpread ?? _entity.ReceivesMarginSpread;

    public bool ReceivesPreAdjustmentSpread => _overrideReceivesPreAdjustmentSpread ?? _entity.ReceivesPreAdjustmentSpread;

    public bool ReceivesPostAdjustmentSpread => _overrideReceivesPostAdjustmentSpread ?? _entity.ReceivesPostAdjustmentSpread;

    public bool ReceivesRiskAndOpportunitiesSpread => _overrideReceivesRiskAndOpportunitiesSpread ?? _entity.ReceivesRiskAndOpportunitiesSpread;

    public bool ReceivesHiddenItemSpread => _overrideReceivesHiddenItemSpread ?? _entity.ReceivesHiddenItemSpread;

    /// <summary>
    /// Without a result the item is never treated as a summation.
    /// </summary>
    public bool IsSummation => _result?.IsSummation ?? false;

    public bool IsContributingItem => _entity.IsContributingItem;

    public bool IsContributingFormula => _entity.IsContributingFormula;

    public bool IsRoot => _entity.IsRoot;

    public bool ExcludedFromProject => _entity.ExcludedFromProject;

    public bool IsIncluded => _entity.IsIncluded;

    public int LineNumber => _entity.LineNumber;

    public decimal? LockedSellRate => _entity.LockedSellRate;

    /// <summary>
    /// A missing quantity is treated as zero.
    /// </summary>
    public decimal Quantity => _entity.Quantity.GetValueOrDefault();

    /// <summary>
    /// Contributing items use the result's total; other items use quantity times the result's rate,
    /// for example 4 × 12.5 = 50. A null quantity or result gives zero.
    /// </summary>
    private decimal GetEstimatedTotal() => (_entity.ItemType == CostScheduleItemType.Contributing ? _result?.EstimatedTotal : _entity.Quantity * _result?.EstimatedRate) ?? decimal.Zero;

    /// <summary>
    /// Includes escalation, so this can be non-zero even when there is no result.
    /// </summary>
    public decimal EstimatedTotal => GetEstimatedTotal() + _totalEscalationValue;

    /// <summary>
    /// Derived back from the escalated total; for example, (50 + 10) / 4 = 15. A zero quantity
    /// returns zero instead of dividing.
    /// </summary>
    public decimal EstimatedRate => !Quantity.IsZero() ? EstimatedTotal / Quantity : decimal.Zero;


    public Guid? ResourceId => _entity.ResourceId;

    public decimal? ProvisionalSum => _entity.ProvisionalSum;

    public decimal NominationValue => _entity.NominationValue;

    public string Name => $"Direct Line Number {LineNumber}";

    public string Formula => _entity.Formula;

    public NominationType NominationType => _entity.NominationType;

    public MarginType MarginType => _entity.MarginType;

    public ApplyMarginToItemType ApplyToItemType => _entity.ApplyToItemType;

    public MatrixItemIdentifier MatrixItemIdentifier => _entity.MatrixItemIdentifier;

    /// <summary>
    /// Without a result the getter returns null and the setter does nothing.
    /// </summary>
    public IFormula CompiledFormula
    {
        get => _result?.CompiledFormula;
        set
        {
            if (_result == null) return;
            _result.CompiledFormula = value;
        }
    }

    /// <summary>
    /// An item with no result counts as excluded.
    /// </summary>
    public bool IsEffectivelyExcluded => _result?.IsEffectivelyExcluded ?? true;

    public IDirectCostScheduleItemCalculationResult GetResult()
    {
        return _result;
    }

    public decimal? CostEstimateEstimatedTotal => _result?.CostEstimateEstimatedTotal;

    public CostScheduleItemMode Mode => _entity.Mode;

    public CostScheduleItemType ItemType => _entity.ItemType;

    public CostScheduleItemState ItemState => _entity.ItemState;

    public ResourceUsage ResourceUsage { get; }

    public ResourceUsage CostEstimateResourceUsage { get; }

    public IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; }

    public IDictionary<ResourceType, decimal?> ResourceTypeTotalsExcludingEscalation { get; }

    /// <summary>
    /// Rebuilt on every access, dropping any Group entry.
    /// </summary>
    public IDictionary<ResourceType, decimal?> BaseResourceTypeTotals =>
        ResourceTypeTotals.Where(kvp => kvp.Key != ResourceType.Group).ToDictionaryWithCapacity(k => k.Key, v => v.Value);

    /// <summary>
    /// Returns the internal dictionary itself, so callers that mutate it change this item's state.
    /// </summary>
    public IDictionary<ResourceType, decimal?> EscalationResourceTypeTotals => _escalationResourceTypeTotals;

    public IDictionary<Guid, string> UserColumnValues => _entity.UserColumnValues;
    public CostScheduleItemWeighting ItemWeighting => _entity.ItemWeighting;

    public decimal? TotalPercentageAllocated => _entity.TotalPercentageAllocated;

    public IDictionary<Guid, decimal?> DirectCostScheduleAllocations => _entity.DirectCostScheduleAllocations;
}
