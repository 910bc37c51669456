/*
 * Converts an overhead cost schedule item to and from a flat record with protobuf field numbers,
 * so the item can be written in binary form and read back. Going out, one implicit operator reads
 * every property of the item into the positional constructor. Coming back, the other operator
 * passes the stored values to the item's constructor and then sets its identifier. The
 * parameterless constructor is the reading path and starts with empty collections. Each conversion
 * builds a new object, and null maps to null in both directions.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Utils;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Binary surrogate for an overhead schedule line: protobuf-net writes and reads this type in
    /// place of OverheadCostScheduleItem, and the two implicit operators convert between them.
    /// </summary>
    [ProtoContract]
    public class OverheadCostScheduleItemSurrogate
    {
        /// <summary>
        /// The surrogate constructor takes the identifier, but the item constructor in the reverse
        /// operator does not, so this value is copied across separately.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }
        /// <summary>
        /// Field numbers are the stored wire format, so a number must never be reused or renumbered
        /// once data exists; number 2 is not used by any member here.
        /// </summary>
        [ProtoMember(3)]
        public string ItemNumber { get; }
        [ProtoMember(4)]
        public string Description { get; }
        [ProtoMember(5)]
        public string Formula { get; }
        [ProtoMember(6)]
        public decimal? Quantity { get; }
        [ProtoMember(7)]
        public Guid? ResourceId { get; }
        [ProtoMember(8)]
        public string Unit { get; }
        [ProtoMember(9)]
        public bool ExcludedFromProject { get; }
        [ProtoMember(10)]
        public CostScheduleItemType ItemType { get; }
        [ProtoMember(11)]
        public CostScheduleItemState ItemState { get; }
        [ProtoMember(12)]
        public decimal? LockedSellRate { get; }
        [ProtoMember(13)]
        public Guid CostEstimateId { get; }
        [ProtoMember(14)]
        public CostScheduleItemWeighting ItemWeighting { get; }
        [ProtoMember(15)]
        public decimal? TotalPercentageAllocated { get; }
        /// <summary>
        /// Keys are Guids and values may be null, so an entry can exist with no amount. When the
        /// entity is converted, this map is rebuilt with ToDictionary instead of being passed
        /// through.
        /// </summary>
        [ProtoMember(16)]
        public Dictionary<Guid, decimal?> DirectCostScheduleAllocations { get; }
        [ProtoMember(17)]
        public Guid ParentId { get; }
        [ProtoMember(18)]
        public Guid EffectiveParentId { get; }
        [ProtoMember(19)]
        public decimal? EstimatedQuantity { get; }
        /// <summary>
        /// Keys are Guids and values are strings. Unlike the allocations map, the conversion from
        /// the entity passes this value in as it is, with no rebuild.
        /// </summary>
        [ProtoMember(20)]
        public Dictionary<Guid, string> UserColumnValues { get; }
        [ProtoMember(21)]
        public DurationPeriodLength DurationType { get; }
        [ProtoMember(22)]
        public decimal? Duration { get; }
        /// <summary>
        /// Both operators pass Highlight straight between entity and surrogate, so the entity
        /// property and this nested surrogate type must stay assignable to each other in both
        /// directions.
        /// </summary>
        [ProtoMember(23)]
        public NullableColorSurrogate Highlight { get; }
        [ProtoMember(24)]
        public bool Underline { get; }
        [ProtoMember(25)]
        public bool Italics { get; }
        [ProtoMember(26)]
        public bool Bold { get; }
        [ProtoMember(27)]
        public ApplyMarginToItemType ApplyToItemType { get; }
        [ProtoMember(28)]
        public MarginType MarginType { get; }
        [ProtoMember(29)]
        public decimal MarginValue { get; }
        [ProtoMember(30)]
        public bool IsQuoted { get; }
        [ProtoMember(31)]
        public bool HasPrecedingPageBreak { get; }
        /// <summary>
        /// An array, so the conversion from the entity calls ToArray on its sequence. The reverse
        /// conversion hands this array to the entity constructor as it is.
        /// </summary>
        [ProtoMember(32)]
        public Guid[] LinkedItemNoteIds { get; }
        [ProtoMember(33)]
        public AnticipatedValueType AnticipatedValueType { get; }
        [ProtoMember(34)]
        public decimal? AnticipatedValue { get; }

        /// <summary>
        /// Parameterless constructor used when reading; collections start empty so a payload that
        /// omits a map or array yields empty collections rather than null.
        /// </summary>
        public OverheadCostScheduleItemSurrogate()
        {
            DirectCostScheduleAllocations = new Dictionary<Guid, decimal?>();
            UserColumnValues = new Dictionary<Guid, string>();
            LinkedItemNoteIds = new Guid[0];
        }

        /// <summary>
        /// Takes 33 values that match the 33 properties one to one. Several neighbouring parameters
        /// share a type: ParentId and EffectiveParentId are both Guid, and Quantity, LockedSellRate
        /// and EstimatedQuantity are all decimal?. Swapping such a pair still compiles but stores
        /// the values under the wrong field numbers.
        /// </summary>
        public OverheadCostScheduleItemSurrogate(Guid id,
            string itemNumber,
            string description,
            string formula,
            decimal? quantity,
            Guid? resourceId,
            string unit,
            bool excludedFromProject,
            CostScheduleItemType itemType,
            CostScheduleItemState itemState,
            decimal? lockedSellRate,
            Guid costEstimateId,
            CostScheduleItemWeighting itemWeighting,
            decimal? totalPercentageAllocated,
            Dictionary<Guid, decimal?> directCostScheduleAllocations,
            Guid parentId,
            Guid effectiveParentId,
            decimal? estimatedQuantity,
            Dictionary<Guid, string> userColumnValues,
            DurationPeriodLength durationType,
            decimal? duration,
            decimal? anticipatedValue,
            AnticipatedValueType anticipatedValueType,
            NullableColorSurrogate highlight,
            bool underline,
            bool italics,
            bool bold,
            ApplyMarginToItemType applyToItemType,
            MarginType marginType,
            decimal marginValue,
            bool isQuoted,
            bool hasPrecedingPageBreak,
            Guid[] linkedItemNoteIds)
        {
            // Plain assignments with no validation. Unlike the parameterless constructor, a null
            // collection passed here stays null and does not become empty.
            Id = id;
            ItemNumber = itemNumber;
            Description = description;
            Formula = formula;
            Quantity = quantity;
            ResourceId = resourceId;
            Unit = unit;
            ExcludedFromProject = excludedFromProject;
            ItemType = itemType;
            ItemState = itemState;
            LockedSellRate = lockedSellRate;
            CostEstimateId = costEstimateId;
            ItemWeighting = itemWeighting;
            TotalPercentageAllocated = totalPercentageAllocated;
            // Stored as the caller passed it. When the entity-to-surrogate operator finds a null
            // allocations map, the ?. operator makes this null too.
            DirectCostScheduleAllocations = directCostScheduleAllocations;
            ParentId = parentId;
            EffectiveParentId = effectiveParentId;
            EstimatedQuantity = estimatedQuantity;
            UserColumnValues = userColumnValues;
            DurationType = durationType;
            Duration = duration;
            AnticipatedValue = anticipatedValue;
            AnticipatedValueType = anticipatedValueType;
            Highlight = highlight;
            Underline = underline;
            Italics = italics;
            Bold = bold;
            ApplyToItemType = applyToItemType;
            MarginType = marginType;
            MarginValue = marginValue;
            IsQuoted = isQuoted;
            HasPrecedingPageBreak = hasPrecedingPageBreak;
            // The last property assigned. Every property is set exactly once in this constructor,
            // so a new member needs both a parameter and an assignment here, or it is written with
            // its default value.
            LinkedItemNoteIds = linkedItemNoteIds;
        }

        /// <summary>
        /// Entity to surrogate; a null entity maps to a null surrogate so absent items stay absent.
        /// </summary>
        public static implicit operator OverheadCostScheduleItemSurrogate(OverheadCostScheduleItem value)
        {
            // Only a non-null entity is read. Reading any property of a null entity would throw
            // before the surrogate was built.
            if (value != null)
            {
                // The constructor takes the anticipated value before its type, unlike the field
                // order, so arguments are matched by position and must stay in this order.
                return new OverheadCostScheduleItemSurrogate(value.Id,
                    value.ItemNumber,
                    value.Description,
                    value.Formula,
                    value.Quantity,
                    value.ResourceId,
                    value.Unit,
                    value.ExcludedFromProject,
                    value.ItemType,
                    value.ItemState,
                    value.LockedSellRate,
                    value.CostEstimateId,
                    value.ItemWeighting,
                    value.TotalPercentageAllocated,
                    value.DirectCostScheduleAllocations?.ToDictionary(a => a.Key, a => a.Value),
                    value.ParentId,
                    value.EffectiveParentId,
                    value.EstimatedQuantity,
                    value.UserColumnValues,
                    value.DurationType,
                    value.Duration,
                    value.AnticipatedValue,
                    value.AnticipatedValueType,
                    value.Highlight,
                    value.Underline,
                    value.Italics,
                    value.Bold,
                    value.ApplyToItemType,
                    value.MarginType,
                    value.MarginValue,
                    value.IsQuoted,
                    value.HasPrecedingPageBreak,
                    value.LinkedItemNoteIds.ToArray());
            }
            // A null entity produces null, not an empty surrogate.
            return null;
        }

        /// <summary>
        /// Surrogate to entity; the constructor takes no id, so Id is set afterwards through the
        /// initializer to keep the identity across a round trip.
        /// </summary>
        public static implicit operator OverheadCostScheduleItem(OverheadCostScheduleItemSurrogate value)
        {
            // The same null guard as the other operator. Returning null here keeps a missing
            // surrogate from turning into an entity with default values.
            if (value != null)
            {
                // Here LinkedItemNoteIds comes right after Duration, a different position than in
                // the surrogate constructor, so reordering either call can silently swap
                // arguments.
                return new OverheadCostScheduleItem(value.ItemNumber,
                    value.Description,
                    value.Formula,
                    value.Quantity,
                    value.ResourceId,
                    value.Unit,
                    value.ExcludedFromProject,
                    value.ItemType,
                    value.ItemState,
                    value.LockedSellRate,
                    value.CostEstimateId,
                    value.ItemWeighting,
                    value.TotalPercentageAllocated,
                    value.DirectCostScheduleAllocations,
                    value.ParentId,
                    value.EffectiveParentId,
                    value.EstimatedQuantity,
                    value.UserColumnValues,
                    value.DurationType,
                    value.Duration,
                    value.LinkedItemNoteIds,
                    value.AnticipatedValue,
                    value.AnticipatedValueType,
                    value.Highlight,
                    value.Underline,
                    value.Italics,
                    value.Bold,
                    value.ApplyToItemType,
                    value.MarginType,
                    value.MarginValue,
                    value.IsQuoted,
                    value.HasPrecedingPageBreak)
                {
                    Id = value.Id
                };
            }
            // A null surrogate produces a null entity.
            return null;
        }
    }
}
