/*
 * Carries one row of the spread nominations report: identity and line position, quantity,
 * estimated and sell figures, nomination settings, which adjustment layers the row receives, and
 * text formatting. Tags 1 to 29 are the protobuf-net wire keys, and each must stay unique and
 * unchanged or previously serialized data will map onto the wrong properties.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread
{
    [DataContract]
    [ProtoContract]
    public class SpreadNominationsReportItemDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string ItemNumber { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Formula { get; set; }

        /// <summary>
        /// Quantity, rates and totals are nullable, so a row with no figure can be told apart from
        /// one whose figure is zero.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal? Quantity { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal? EstimatedRate { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public decimal? EstimatedTotal { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public decimal? SellRate { get; set; }

        [DataMember]
        [ProtoMember(11)]
        public decimal? SellTotal { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public NominationType NominationType { get; set; }

        [DataMember]
        [ProtoMember(13)]
        public decimal? NominationAmount { get; set; }

        [DataMember]
        [ProtoMember(14)]
        public string ZeroText { get; set; }

        [DataMember]
        [ProtoMember(15)]
        public bool SellRateLocked { get; set; }

        /// <summary>
        /// The six Receives flags are independent booleans and the class requires no particular
        /// combination. Two of them declare their tag on the same line as the property, which
        /// changes nothing about serialization.
        /// </summary>
        [DataMember]
        [ProtoMember(16)] public bool ReceivesHidden { get; set; }

        [DataMember]
        [ProtoMember(17)]
        public bool ReceivesOverhead { get; set; }

        [DataMember]
        [ProtoMember(18)]
        public bool ReceivesRiskAndOpportunities { get; set; }

        [DataMember]
        [ProtoMember(19)]
        public bool ReceivesPreadjustments { get; set; }

        [DataMember]
        [ProtoMember(20)]
        public bool ReceivesMargin { get; set; }

        [DataMember]
        [ProtoMember(21)] public bool ReceivesPostadjustments { get; set; }

        [DataMember]
        [ProtoMember(22)]
        public bool ContributesToTotal { get; set; }

        [DataMember]
        [ProtoMember(23)]
        public bool IsExcluded { get; set; }

        [DataMember]
        [ProtoMember(24)]
        public bool IsUnderlined { get; set; }

        [DataMember]
        [ProtoMember(25)]
        public bool IsBold { get; set; }

        [DataMember]
        [ProtoMember(26)]
        public bool IsItalics { get; set; }

        [DataMember]
        [ProtoMember(27)]
        public SerializableColor Highlight { get; set; }

        /// <summary>
        /// protobuf-net writes enums as their numeric value, so renumbering the members of these
        /// enums would change how stored rows read back.
        /// </summary>
        [DataMember]
        [ProtoMember(28)] public CostScheduleItemMode Mode { get; set; }
        [DataMember]
        [ProtoMember(29)] public CostScheduleItemType ItemType { get; set; }
    }
}
