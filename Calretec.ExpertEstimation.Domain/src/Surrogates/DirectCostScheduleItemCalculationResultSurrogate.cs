/*
 * Defines the protobuf-net wire form of a direct cost schedule item's calculation result, with
 * each value held as a get-only property tagged by a fixed field number. Two implicit conversions
 * move data between DirectCostScheduleItemCalculationResult and this type, so a result can be
 * written through the surrogate and rebuilt after reading. Both conversions go through long
 * positional constructors, so argument order, not parameter names, decides which value lands in
 * which property. A null on either side converts to null.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Utils;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates;

/// <summary>
/// The ProtoMember numbers, not the property names or their order in the class, identify each value
/// in serialized data. Changing or reusing a number makes data written earlier land in the wrong
/// property or be skipped as unknown.
/// </summary>
[ProtoContract]
public class DirectCostScheduleItemCalculationResultSurrogate
{
    [ProtoMember(1)]
    public Guid Id { get; }

    [ProtoMember(2)]
    public CostScheduleItemType ItemType { get; }

    [ProtoMember(3)]
    public CostScheduleItemState ItemState { get; }

    [ProtoMember(4)]
    public decimal? Quantity { get; }

    [ProtoMember(5)]
    public bool IsSummation { get; }

    [ProtoMember(6)]
    public bool IsFormula { get; }

    [ProtoMember(7)]
    public bool IsEffectivelyExcluded { get; }

    [ProtoMember(8)]
    public decimal? EstimatedTotal { get; }

    [ProtoMember(9)]
    public decimal? EstimatedRate { get; }

    [ProtoMember(10)]
    public decimal? CostEstimateEstimatedTotal { get; }

    [ProtoMember(11)]
    public decimal? CostEstimateEstimatedRate { get; }

    [ProtoMember(12)]
    public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; }

    [ProtoMember(13)]
    public Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; }

    [ProtoMember(14)]
    public ResourceUsageSurrogate CostEstimateResourceUsage { get; }

    [ProtoMember(15)]
    public ResourceUsageSurrogate ResourceUsage { get; }

    [ProtoMember(16)]
    public MatrixItemUsageSurrogate MatrixItemUsage { get; }

    [ProtoMember(17)]
    public Guid CostEstimateCalculationResultId { get; }

    [ProtoMember(18)]
    public Range<int>[] ReferencedLines { get; }

    [ProtoMember(19)]
    public Dictionary<string, ReferenceDefineSurrogate> ReferencedDefines { get; }

    [ProtoMember(20)]
    public string FormulaError { get; }

    [ProtoMember(21)]
    public bool IsHidden { get; }

    [ProtoMember(22)]
    public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; }

    [ProtoMember(23)]
    public decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; }

    [ProtoMember(24)]
    public decimal? AnticipatedRate { get; }

    [ProtoMember(25)]
    public decimal? AnticipatedTotal { get; }

    /// <summary>
    /// When built through the implicit conversion, this holds the result's ItemAnticipatedRate
    /// despite the different name. ParentAnticipatedTotal likewise holds ItemAnticipatedTotal.
    /// </summary>
    [ProtoMember(26)]
    public decimal? ParentAnticipatedRate { get; }

    [ProtoMember(27)]
    public decimal? ParentAnticipatedTotal { get; }

    [ProtoMember(28)]
    public decimal? AnticipatedPercentageDifference { get; }

    [ProtoMember(29)]
    public decimal? ItemAnticipatedPercentageDifference { get; }

    /// <summary>
    /// Keyed by Guid with non-nullable amounts, unlike the resource-type maps, whose values may be
    /// null.
    /// </summary>
    [ProtoMember(30)]
    public Dictionary<Guid, decimal> CarbonFactorUsage { get; }

    [ProtoMember(31)]
    public Dictionary<Guid, decimal> CombinedCarbonFactorUsage { get; }

    /// <summary>
    /// Starts each dictionary and the referenced-lines array empty. An instance created through
    /// this constructor, for example by the serializer before it reads fields, then shows empty
    /// collections instead of null for any field absent from the data.
    /// </summary>
    public DirectCostScheduleItemCalculationResultSurrogate()
    {
        ResourceTypeTotals = new Dictionary<ResourceType, decimal?>();
        ResourceTypeCostEstimateTotals = new Dictionary<ResourceType, decimal?>();
        ReferencedDefines = new Dictionary<string, ReferenceDefineSurrogate>();
        ReferencedLines = new Range<int>[0];
        CarbonFactorUsage = new Dictionary<Guid, decimal>();
        CombinedCarbonFactorUsage = new Dictionary<Guid, decimal>();
    }

    /// <summary>
    /// Assigns every argument as given, with no null checks and no copying, so collections and the
    /// array passed in are shared with the caller. The parameter order differs from the tag
    /// numbers: the anticipated values come before the dictionaries, and formulaError and isHidden
    /// sit near the end.
    /// </summary>
    public DirectCostScheduleItemCalculationResultSurrogate(Guid id, CostScheduleItemType itemType, CostScheduleItemState itemState, decimal? quantity, bool isSummation,
            bool isFormula, bool isEffectivelyExcluded, decimal? estimatedTotal, decimal? estimatedRate, decimal? costEstimateEstimatedTotal,
            decimal? costEstimateEstimatedRate, decimal? anticipatedRate, decimal? anticipatedTotal, decimal? parentAnticipatedRate, decimal? parentAnticipatedTotal,
            decimal? itemAnticipatedPercentageDifference, decimal? anticipatedPercentageDifference, Dictionary<ResourceType, decimal?> resourceTypeTotals,
            Dictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals, ResourceUsageSurrogate costEstimateResourceUsage, ResourceUsageSurrogate resourceUsage, MatrixItemUsageSurrogate matrixItemUsage,
            Dictionary<Guid, decimal> carbonFactorUsage, Dictionary<Guid, decimal> combinedCarbonFactorUsage, Guid costEstimateCalculationResultId,
            Range<int>[] referencedLines, Dictionary<string, ReferenceDefineSurrogate> referencedDefines, string formulaError, bool isHidden, decimal? estimatedTotalExcludingResourcesWithSellRates, decimal? costEstimateTotalExcludingResourcesWithSellRates)
    {
        Id = id;
        ItemType = itemType;
        ItemState = itemState;
        Quantity = quantity;
        IsSummation = isSummation;
        IsFormula = isFormula;
        IsEffectivelyExcluded = isEffectivelyExcluded;
        EstimatedTotal = estimatedTotal;
        EstimatedRate = estimatedRate;
        CostEstimateEstimatedTotal = costEstimateEstimatedTotal;
        CostEstimateEstimatedRate = costEstimateEstimatedRate;
        AnticipatedRate = anticipatedRate;
        AnticipatedTotal = anticipatedTotal;
        ParentAnticipatedRate = parentAnticipatedRate;
        ParentAnticipatedTotal = parentAnticipatedTotal;
        ItemAnticipatedPercentageDifference = itemAnticipatedPercentageDifference;
        AnticipatedPercentageDifference = anticipatedPercentageDifference;
        ResourceTypeTotals = resourceTypeTotals;
        ResourceTypeCostEstimateTotals = resourceTypeCostEstimateTotals;
        CostEstimateResourceUsage = costEstimateResourceUsage;
        ResourceUsage = resourceUsage;
        MatrixItemUsage = matrixItemUsage;
        CarbonFactorUsage = carbonFactorUsage;
        CombinedCarbonFactorUsage = combinedCarbonFactorUsage;
        CostEstimateCalculationResultId = costEstimateCalculationResultId;
        ReferencedLines = referencedLines;
        ReferencedDefines = referencedDefines;
        FormulaError = formulaError;
        IsHidden = isHidden;
        EstimatedTotalExcludingResourcesWithSellRates = estimatedTotalExcludingResourcesWithSellRates;
        CostEstimateTotalExcludingResourcesWithSellRates = costEstimateTotalExcludingResourcesWithSellRates;
    }

    /// <summary>
    /// Converts a domain result into a surrogate by reading its values and passing them
    /// positionally to the full constructor.
    /// </summary>
    public static implicit operator DirectCostScheduleItemCalculationResultSurrogate(DirectCostScheduleItemCalculationResult value)
    {
        if (value != null)
        {
            // Both resource-type total maps are cast through object. This reuses the same
            // dictionary instance and throws InvalidCastException unless the runtime object is a
            // Dictionary<ResourceType, decimal?>. ReferencedDefines is the one collection rebuilt:
            // each value is converted to ReferenceDefineSurrogate and placed in a new dictionary
            // under the same key. Keys come from an existing dictionary, so ToDictionary meets no
            // duplicates. A null ReferencedDefines makes it throw ArgumentNullException.
            // ItemAnticipatedRate and ItemAnticipatedTotal fill the parentAnticipatedRate and
            // parentAnticipatedTotal parameters.
            return new DirectCostScheduleItemCalculationResultSurrogate(value.Id, value.ItemType, value.ItemState,
                value.Quantity, value.IsSummation, value.IsFormula, value.IsEffectivelyExcluded,
                value.EstimatedTotal, value.EstimatedRate, value.CostEstimateEstimatedTotal,
                value.CostEstimateEstimatedRate, value.AnticipatedRate, value.AnticipatedTotal, value.ItemAnticipatedRate,
                value.ItemAnticipatedTotal, value.ItemAnticipatedPercentageDifference, value.AnticipatedPercentageDifference, (Dictionary<ResourceType, decimal?>)(object)value.ResourceTypeTotals,
                (Dictionary<ResourceType, decimal?>)(object)value.ResourceTypeCostEstimateTotals, value.CostEstimateResourceUsage, value.ResourceUsage,
                value.MatrixItemUsage, value.CarbonFactorUsage, value.CombinedCarbonFactorUsage,
                value.CostEstimateCalculationResultId, value.ReferencedLines,
                value.ReferencedDefines.ToDictionary(i => i.Key, i => (ReferenceDefineSurrogate)i.Value), value.FormulaError, value.IsHidden,
                value.EstimatedTotalExcludingResourcesWithSellRates, value.CostEstimateTotalExcludingResourcesWithSellRates);
        }

        // A null result maps to null rather than to a surrogate with default values.
        return null;
    }

    /// <summary>
    /// Converts a surrogate back into a domain result. The parent anticipated values are passed in
    /// the positions the forward conversion read the item-anticipated values from.
    /// </summary>
    public static implicit operator DirectCostScheduleItemCalculationResult(DirectCostScheduleItemCalculationResultSurrogate value)
    {
        if (value != null)
        {
            // The result constructor takes no formula error, so FormulaError is set afterwards
            // through an object initializer. Each referenced define is cast back to
            // ReferencedDefine while the map is copied.
            return new DirectCostScheduleItemCalculationResult(value.Id, value.ItemType, value.ItemState, value.Quantity, value.IsSummation, value.IsFormula, value.IsEffectivelyExcluded,
                value.EstimatedTotal, value.EstimatedRate, value.CostEstimateEstimatedTotal, value.CostEstimateEstimatedRate, value.AnticipatedRate, value.AnticipatedTotal, value.ParentAnticipatedRate, value.ParentAnticipatedTotal,
                value.ItemAnticipatedPercentageDifference, value.AnticipatedPercentageDifference,
                value.ResourceTypeTotals, value.ResourceTypeCostEstimateTotals, value.CostEstimateResourceUsage, value.ResourceUsage, value.MatrixItemUsage, value.CarbonFactorUsage, value.CombinedCarbonFactorUsage,
                value.CostEstimateCalculationResultId, value.ReferencedLines,
                value.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i => (ReferencedDefine)i.Value), value.IsHidden, value.EstimatedTotalExcludingResourcesWithSellRates, value.CostEstimateTotalExcludingResourcesWithSellRates)
            { FormulaError = value.FormulaError };
        }

        // A null surrogate gives a null result, matching the opposite conversion.
        return null;
    }
}
