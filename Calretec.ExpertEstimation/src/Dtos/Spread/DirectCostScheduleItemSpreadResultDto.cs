/*
 * Carries the spread result for one direct cost schedule item, identified by Id, as a data object
 * that both protobuf-net and DataContract serialization can read and write. Nullable rates, totals
 * and flags let a value stay unset instead of defaulting to zero or false. The dictionaries split
 * spread amounts by overhead item, hidden item, resource type, unit key or carbon factor key. A
 * newly constructed instance starts with empty collections, but DataContractSerializer runs no
 * constructors or initializers, so on that path a collection missing from the input stays null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Dtos.Spread.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Dtos.Spread
{
    /// <summary>
    /// The ProtoMember numbers are each property's identity on the wire, so renumbering or reusing
    /// one breaks reading data written with the old numbers, and any new property needs an unused
    /// number.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleItemSpreadResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialized dictionary on deserialization
        /// instead of adding entries to it. Each value maps a resource type to a nullable amount.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, SpreadAllocationValueDto> SpreadAllocationValueByOverheadItemId { get; set; } = new Dictionary<Guid, SpreadAllocationValueDto>();

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, SpreadAllocationValueDto> SpreadAllocationValueByHiddenItemId { get; set; } = new Dictionary<Guid, SpreadAllocationValueDto>();

        [ProtoMember(4)]
        [DataMember]
        public NominationType NominationType { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public decimal? NominationValue { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public Guid? SpreadGroup { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? LockedSellRate { get; set; }

        /// <summary>
        /// The Receives flags are nullable, so null is a third state that readers must handle apart
        /// from false, and protobuf-net writes nothing for a null value.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public bool? ReceivesOverhead { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public bool? ReceivesMargin { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public bool? ReceivesPreAdjustment { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public bool? ReceivesPostAdjustment { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public bool? ReceivesHidden { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public bool? ReceivesRiskAndOpportunities { get; set; }


        /// <summary>
        /// Sell figures with and without tax are separate nullable fields, and this class derives
        /// none of them from the others.
        /// </summary>
        [ProtoMember(14)]
        [DataMember]
        public decimal? SellRate { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public decimal? SellTotal { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public decimal? SellRateIncludingTax { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public decimal? SellTotalIncludingTax { get; set; }

        [ProtoMember(18)]
        [DataMember]
        public decimal? TaxAmount { get; set; }

        /// <summary>
        /// The six ResourceType maps hold one decimal per resource type for each spread category,
        /// and readers must not assume every enum value has an entry.
        /// </summary>
        [ProtoMember(19, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal> HiddenItemSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(20, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal> OverheadSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(21, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal> RiskAndOpportunitySpread { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(22, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal> PreMarginAdjustmentSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(23, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal> MarginSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(24, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal> PostMarginAdjustmentSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(25)]
        [DataMember]
        public decimal? EffectiveMarkup { get; set; }

        /// <summary>
        /// This identifies whether the ScheduleItem being spread is considered hidden or not.
        /// </summary>
        [ProtoMember(26)]
        [DataMember]
        public bool IsHiddenScheduleItem { get; set; }

        /// <summary>
        /// The custom text assigned to this cost schedule item when performing a zero sell.
        /// </summary>
        [ProtoMember(27)]
        [DataMember]
        public string ZeroSellText { get; set; }

        /// <summary>
        /// Each FromSpread map uses the same key type as the map just above it: string keys for
        /// unit quantities and Guid keys for carbon factors.
        /// </summary>
        [ProtoMember(28, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, decimal> ItemUnitQuantities { get; set; } = new Dictionary<string, decimal>();

        [ProtoMember(29, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, decimal> ItemUnitQuantitiesFromSpread { get; set; } = new Dictionary<string, decimal>();

        [ProtoMember(30)]
        [DataMember]
        public decimal? CvPercentage { get; set; }

        [ProtoMember(31, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> ItemCarbonFactorQuantities { get; set; } = new Dictionary<Guid, decimal>();

        [ProtoMember(32, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> ItemCarbonFactorQuantitiesFromSpread { get; set; } = new Dictionary<Guid, decimal>();
    }
}
