/*
 * Converts overhead cost schedule item calculation results to and from a protobuf contract so they
 * can be serialized. An entity becomes this class through one implicit operator: scalar fields are
 * copied, and the resource type and referenced define dictionaries are rebuilt entry by entry,
 * with each define converted to its own surrogate. The other operator reverses that path after
 * deserialization. A null on either side converts to null. Both operators and the field-setting
 * constructor rely on positional arguments, and many neighbouring parameters share the type
 * decimal?, so a swapped argument would still compile.
 */
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// The ProtoMember tags below define the stored layout, not the order of the properties.
    /// Renumbering or reusing a tag makes data serialized earlier read into the wrong property.
    /// </summary>
    [ProtoContract]
    public class OverheadCostScheduleItemCalculationResultSurrogate
    {
        /// <summary>
        /// Every property is get-only, so code can set its value only in a constructor. The
        /// conversion operators therefore route all data through the field-setting constructor.
        /// </summary>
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
        /// <summary>
        /// Through the parameterless constructor this starts as a zero-length array, not null, and
        /// it is handed to the entity unchanged.
        /// </summary>
        [ProtoMember(18)]
        public Range<int>[] ReferencedLines { get; }
        [ProtoMember(19)]
        public Dictionary<string, ReferenceDefineSurrogate> ReferencedDefines { get; }
        [ProtoMember(20)]
        public string FormulaError { get; }
        [ProtoMember(21)]
        public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; }
        [ProtoMember(22)]
        public decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; }
        [ProtoMember(23)]
        public decimal? AnticipatedRate { get; }
        [ProtoMember(24)]
        public decimal? AnticipatedTotal { get; }
        /// <summary>
        /// When converting from an entity this receives the entity's ItemAnticipatedRate. It is
        /// handed back in the same argument position of the entity constructor, so the value
        /// round-trips even though the names differ.
        /// </summary>
        [ProtoMember(25)]
        public decimal? ParentAnticipatedRate { get; }
        /// <summary>
        /// Receives the entity's ItemAnticipatedTotal and returns it in the matching argument
        /// position, just as the rate above does.
        /// </summary>
        [ProtoMember(26)]
        public decimal? ParentAnticipatedTotal { get; }
        [ProtoMember(27)]
        public decimal? AnticipatedPercentageDifference { get; }
        [ProtoMember(28)]
        public decimal? ItemAnticipatedPercentageDifference { get; }
        [ProtoMember(29)]
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; }
        [ProtoMember(30)]
        public Dictionary<Guid, decimal> CombinedCarbonFactorUsage { get; }

        /// <summary>
        /// Used when an instance is created without arguments, such as during deserialization. It
        /// starts every collection empty rather than null, so the conversion back to the entity has
        /// collections to enumerate when no entries were stored.
        /// </summary>
        public OverheadCostScheduleItemCalculationResultSurrogate()
        {
            ResourceTypeTotals = new Dictionary<ResourceType, decimal?>();
            ResourceTypeCostEstimateTotals = new Dictionary<ResourceType, decimal?>();
            ReferencedLines = new Range<int>[0];
            ReferencedDefines = new Dictionary<string, ReferenceDefineSurrogate>();
            CarbonFactorUsage = new Dictionary<Guid, decimal>();
            CombinedCarbonFactorUsage = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// Assigns each argument to its property with no null checks and no rebuilding, so
        /// collections and nested surrogates are kept exactly as given. The argument order differs
        /// from the tag order: the anticipated values come before the dictionaries.
        /// </summary>
        public OverheadCostScheduleItemCalculationResultSurrogate(Guid id,
            CostScheduleItemType itemType,
            CostScheduleItemState itemState,
            decimal? quantity,
            bool isSummation,
            bool isFormula,
            bool isEffectivelyExcluded,
            decimal? estimatedTotal,
            decimal? estimatedRate,
            decimal? costEstimateEstimatedTotal,
            decimal? costEstimateEstimatedRate,
            decimal? anticipatedRate,
            decimal? anticipatedTotal,
            decimal? parentAnticipatedRate,
            decimal? parentAnticipatedTotal,
            decimal? itemAnticipatedPercentageDifference,
            decimal? anticipatedPercentageDifference,
            Dictionary<ResourceType, decimal?> resourceTypeTotals,
            Dictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals,
            ResourceUsageSurrogate costEstimateResourceUsage,
            ResourceUsageSurrogate resourceUsage,
            MatrixItemUsageSurrogate matrixItemUsage,
            Dictionary<Guid, decimal> carbonFactorUsage,
            Dictionary<Guid, decimal> combinedCarbonFactorUsage,
            Guid costEstimateCalculationResultId,
            Range<int>[] referencedLines,
            Dictionary<string, ReferenceDefineSurrogate> referencedDefines,
            string formulaError,
            decimal? estimatedTotalExcludingResourcesWithSellRates,
            decimal? costEstimateTotalExcludingResourcesWithSellRates)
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
            // The item percentage difference precedes the overall one in the parameter list, and
            // both operators pass them in that order.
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
            EstimatedTotalExcludingResourcesWithSellRates = estimatedTotalExcludingResourcesWithSellRates;
            CostEstimateTotalExcludingResourcesWithSellRates = costEstimateTotalExcludingResourcesWithSellRates;
        }

        /// <summary>
        /// Entity-to-surrogate conversion, applied wherever an entity is assigned or passed where
        /// this type is expected.
        /// </summary>
        public static implicit operator OverheadCostScheduleItemCalculationResultSurrogate(
            OverheadCostScheduleItemCalculationResult value)
        {
            // A null entity yields null rather than an empty surrogate, so an absent result stays
            // absent after a round trip.
            if (value != null)
            {
                // The keys of referenced defines stay the same and each value is cast to
                // ReferenceDefineSurrogate, which invokes that type's conversion. For example, an
                // entry mapping X to a define becomes X mapped to that define's surrogate. The
                // carbon factor dictionaries and referenced lines are passed as they are, without
                // the per-entry rebuild.
                return new OverheadCostScheduleItemCalculationResultSurrogate(value.Id,
                    value.ItemType,
                    value.ItemState,
                    value.Quantity,
                    value.IsSummation,
                    value.IsFormula,
                    value.IsEffectivelyExcluded,
                    value.EstimatedTotal,
                    value.EstimatedRate,
                    value.CostEstimateEstimatedTotal,
                    value.CostEstimateEstimatedRate,
                    value.AnticipatedRate,
                    value.AnticipatedTotal,
                    value.ItemAnticipatedRate,
                    value.ItemAnticipatedTotal,
                    value.ItemAnticipatedPercentageDifference,
                    value.AnticipatedPercentageDifference,
                    value.ResourceTypeTotals.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.ResourceTypeCostEstimateTotals.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.CostEstimateResourceUsage,
                    value.ResourceUsage,
                    value.MatrixItemUsage,
                    value.CarbonFactorUsage,
                    value.CombinedCarbonFactorUsage,
                    value.CostEstimateCalculationResultId,
                    value.ReferencedLines,
                    value.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key,
                        i => (ReferenceDefineSurrogate)i.Value),
                    value.FormulaError,
                    value.EstimatedTotalExcludingResourcesWithSellRates,
                    value.CostEstimateTotalExcludingResourcesWithSellRates
                );
            }
            return null;
        }

        /// <summary>
        /// Surrogate-to-entity conversion, used after deserialization. It mirrors the forward
        /// operator argument for argument, so a field added to one must go in the same position in
        /// the other.
        /// </summary>
        public static implicit operator OverheadCostScheduleItemCalculationResult(
            OverheadCostScheduleItemCalculationResultSurrogate value)
        {
            // Mirrors the forward operator: a null surrogate becomes a null entity.
            if (value != null)
            {
                // Each referenced define surrogate is cast back to ReferencedDefine under the same
                // key. The entity constructor takes no formula error, so that value is absent from
                // this argument list.
                return new OverheadCostScheduleItemCalculationResult(value.Id,
                    value.ItemType,
                    value.ItemState,
                    value.Quantity,
                    value.IsSummation,
                    value.IsFormula,
                    value.IsEffectivelyExcluded,
                    value.EstimatedTotal,
                    value.EstimatedRate,
                    value.CostEstimateEstimatedTotal,
                    value.CostEstimateEstimatedRate,
                    value.AnticipatedRate,
                    value.AnticipatedTotal,
                    value.ParentAnticipatedRate,
                    value.ParentAnticipatedTotal,
                    value.ItemAnticipatedPercentageDifference,
                    value.AnticipatedPercentageDifference,
                    value.ResourceTypeTotals.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.ResourceTypeCostEstimateTotals.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.CostEstimateResourceUsage,
                    value.ResourceUsage,
                    value.MatrixItemUsage,
                    value.CarbonFactorUsage,
                    value.CombinedCarbonFactorUsage,
                    value.CostEstimateCalculationResultId,
                    value.ReferencedLines,
                    value.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i => (ReferencedDefine)i.Value),
                    value.EstimatedTotalExcludingResourcesWithSellRates,
                    value.CostEstimateTotalExcludingResourcesWithSellRates)
                { 
                    // FormulaError is set after construction through the initializer, and this is
                    // the only place the stored error text reaches the entity. Without it, any
                    // formula error would be lost on the round trip.
                    FormulaError = value.FormulaError
                };
            }
            return null;
        }
    }
}
