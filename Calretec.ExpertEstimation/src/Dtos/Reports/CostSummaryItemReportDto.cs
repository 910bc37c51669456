/*
 * Represents one cost summary item for report output, marked for DataContractSerializer and
 * protobuf-net. Besides the fields it shares with CostScheduleItemReportDto, it adds an item state
 * and several flags, an anticipated rate, total and percentage difference, colours for positive
 * and negative values, the defines its formula references, and a carbon factor usage map keyed by
 * Guid. Unlike the schedule item, it has no estimate-line list and no per-resource-type totals.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostSummaryItemReportDto
    {
        [DataMember()]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember()]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember()]
        [ProtoMember(3)]
        public string ItemNumber { get; set; }

        [DataMember()]
        [ProtoMember(4)]
        public string Description { get; set; }

        [DataMember()]
        [ProtoMember(5)]
        public string Unit { get; set; }

        [DataMember()]
        [ProtoMember(6)]
        public decimal? Quantity { get; set; }

        [DataMember()]
        [ProtoMember(7)]
        public string ResourceName { get; set; }

        [DataMember()]
        [ProtoMember(8)]
        public ResourceUsagesForReportsDto ResourceUsage { get; set; }

        [DataMember()]
        [ProtoMember(9)]
        public decimal? EstimatedTotal { get; set; }

        [DataMember()]
        [ProtoMember(10)]
        public decimal? EstimatedRate { get; set; }

        [DataMember()]
        [ProtoMember(11)]
        public CostScheduleItemMode Mode { get; set; }

        [DataMember()]
        [ProtoMember(12)]
        public CostScheduleItemType ItemType { get; set; }

        [DataMember()]
        [ProtoMember(13)]
        public CostScheduleItemState ItemState { get; set; }

        /// <summary>
        /// Several separate bools describe the item here: summation line, excluded, text only,
        /// non-contributing formula, contributes to total and quoted. Nothing in this class links
        /// them, so any combination can be sent.
        /// </summary>
        [DataMember()]
        [ProtoMember(14)]
        public bool IsSummationLine { get; set; }

        [DataMember()]
        [ProtoMember(15)]
        public bool ExcludedFromProject { get; set; }

        [DataMember()]
        [ProtoMember(16)]
        public bool IsTextOnly { get; set; }

        [DataMember()]
        [ProtoMember(17)]
        public bool IsNonContributingFormula { get; set; }

        [DataMember()]
        [ProtoMember(18)]
        public string Path { get; set; }

        [DataMember()]
        [ProtoMember(19)]
        public bool IsBold { get; set; }

        [DataMember()]
        [ProtoMember(20)]
        public bool IsItalics { get; set; }

        [DataMember()]
        [ProtoMember(21)]
        public bool IsUnderlined { get; set; }

        [DataMember()]
        [ProtoMember(22)]
        public SerializableColor Highlight { get; set; }

        [DataMember()]
        [ProtoMember(23)]
        public bool HasPreceedingPageBreak { get; set; }

        [DataMember()]
        [ProtoMember(24)]
        public bool ContributesToTotal { get; set; }

        [DataMember()]
        [ProtoMember(25)]
        public bool IsQuoted { get; set; }

        /// <summary>
        /// Keyed by string, unlike the Guid-keyed UserDefinedColumnValues on
        /// CostScheduleItemReportDto.
        /// </summary>
        [DataMember()]
        [ProtoMember(26)]
        public Dictionary<string, string> UserDefinedColumnValues { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The anticipated figures are nullable like the estimated ones, and
        /// AnticipatedPercentageDifference is sent as its own value rather than computed in this
        /// class from the two totals.
        /// </summary>
        [DataMember()]
        [ProtoMember(27)]
        public decimal? AnticipatedTotal { get; set; }

        [DataMember()]
        [ProtoMember(28)]
        public decimal? AnticipatedRate { get; set; }

        [DataMember()]
        [ProtoMember(29)]
        public decimal? AnticipatedPercentageDifference { get; set; }

        [DataMember()]
        [ProtoMember(30)]
        public SerializableColor PositiveValueColour { get; set; }

        [DataMember()]
        [ProtoMember(31)]
        public SerializableColor NegativeValueColor { get; set; }

        /// <summary>
        /// These tags are out of source order, with 33 before 32. protobuf-net matches members by
        /// tag number, not by position, so the order has no effect on the wire, but both numbers
        /// must stay as they are.
        /// </summary>
        [DataMember()]
        [ProtoMember(33)]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; set; } = new Dictionary<string, ReferencedDefineDto>();

        [DataMember()]
        [ProtoMember(32)]
        public string Formula { get; set; }

        /// <summary>
        /// Tags 1 to 34 are all in use, so the next new member needs 35. Values here are
        /// non-nullable decimals, unlike the nullable figures elsewhere in these DTOs.
        /// </summary>
        [DataMember()]
        [ProtoMember(34)]
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; } = new Dictionary<Guid, decimal>();
    }
}
