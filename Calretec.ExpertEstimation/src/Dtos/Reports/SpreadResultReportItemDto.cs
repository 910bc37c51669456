/*
 * Holds one line of a spread results report: the item's identity and text, its quantity, rates,
 * and estimated and sell totals, plus per-resource-type amounts for each spread category. Those
 * categories are hidden items, overheads, risk and opportunity, margin, and adjustments before and
 * after margin. The line also carries item flags, text formatting, a highlight colour, an
 * escalation total, and totals per unit and per carbon factor. The class has no logic and is
 * serialised by both DataContract and protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class SpreadResultReportItemDto
    {
        /// <summary>
        /// None of the eight dictionaries has an initializer, so this constructor is the only place
        /// they are created. protobuf-net runs it by default before filling the object, whereas
        /// DataContractSerializer skips constructors and leaves any dictionary the payload omits as
        /// null.
        /// </summary>
        public SpreadResultReportItemDto()
        {
            UnitTotals = new Dictionary<string, decimal>();
            HiddenItemSpread = new Dictionary<ResourceType, decimal>();
            OverheadSpread = new Dictionary<ResourceType, decimal>();
            RiskAndOpportunitySpread = new Dictionary<ResourceType, decimal>();
            PreMarginAdjustmentSpread = new Dictionary<ResourceType, decimal>();
            MarginSpread = new Dictionary<ResourceType, decimal>();
            PostMarginAdjustmentSpread = new Dictionary<ResourceType, decimal>();
            CarbonFactorTotals = new Dictionary<Guid, decimal>();
        }
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// ContributesToTotal is a plain flag; nothing here checks it against the totals, so
        /// whether a line counts towards a report total is decided by the code that reads it.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool ContributesToTotal { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int LineNumber { get; set; } = 0;

        [DataMember]
        [ProtoMember(4)]
        public string ItemNumber { get; set; } = null;

        [DataMember]
        [ProtoMember(5)]
        public string Description { get; set; } = null;

        /// <summary>
        /// Quantity, rates and totals are nullable so a line can leave them blank. The rates and
        /// totals are stored separately and are not derived from one another here.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal? Quantity { get; set; } = null;

        [DataMember]
        [ProtoMember(7)]
        public string Unit { get; set; } = null;

        [DataMember]
        [ProtoMember(8)]
        public decimal? EstimatedRate { get; set; } = null;

        [DataMember]
        [ProtoMember(9)]
        public decimal? EstimatedTotal { get; set; } = null;

        [DataMember]
        [ProtoMember(10)]
        public decimal? SellRate { get; set; } = null;

        [DataMember]
        [ProtoMember(11)]
        public decimal? SellTotal { get; set; } = null;

        [DataMember]
        [ProtoMember(12)]
        public decimal? EffectiveMarkup { get; set; } = null;

        /// <summary>
        /// Each spread dictionary is keyed by resource type and holds a non-nullable amount, so a
        /// resource type with no amount is represented by leaving its key out rather than by
        /// storing null.
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public Dictionary<ResourceType, decimal> HiddenItemSpread { get; set; }

        [DataMember]
        [ProtoMember(14)]
        public Dictionary<ResourceType, decimal> OverheadSpread { get; set; }

        [DataMember]
        [ProtoMember(15)]
        public Dictionary<ResourceType, decimal> RiskAndOpportunitySpread { get; set; }

        [DataMember]
        [ProtoMember(16)]
        public Dictionary<ResourceType, decimal> PreMarginAdjustmentSpread { get; set; }

        [DataMember]
        [ProtoMember(17)]
        public Dictionary<ResourceType, decimal> MarginSpread { get; set; }

        [DataMember]
        [ProtoMember(18)]
        public Dictionary<ResourceType, decimal> PostMarginAdjustmentSpread { get; set; }

        [DataMember]
        [ProtoMember(19)]
        public bool IsRateOnly { get; set; }

        [DataMember]
        [ProtoMember(20)]
        public bool IsTextOnly { get; set; }

        [DataMember]
        [ProtoMember(21)]
        public bool IsProvisional { get; set; }

        [DataMember]
        [ProtoMember(22)]
        public bool IsFormula { get; set; }

        [DataMember]
        [ProtoMember(23)]
        public Dictionary<string, decimal> UnitTotals { get; set; }

        [DataMember]
        [ProtoMember(24)]
        public bool IsBold { get; set; } = false;

        [DataMember]
        [ProtoMember(25)]
        public bool IsUnderlined { get; set; } = false;

        [DataMember]
        [ProtoMember(26)]
        public bool IsItalics { get; set; } = false;

        /// <summary>
        /// Highlight defaults to null when no colour is set for the line.
        /// </summary>
        [DataMember]
        [ProtoMember(27)]
        public SerializableColor Highlight { get; set; } = null;

        /// <summary>
        /// EscalationTotal and CvPercentage have no initializer but are nullable, so they start as
        /// null like the other optional amounts.
        /// </summary>
        [DataMember]
        [ProtoMember(28)]
        public decimal? EscalationTotal { get; set; }

        [DataMember]
        [ProtoMember(29)]
        public decimal? CvPercentage { get; set; }

        [DataMember]
        [ProtoMember(30)]
        public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; }
    }
}
