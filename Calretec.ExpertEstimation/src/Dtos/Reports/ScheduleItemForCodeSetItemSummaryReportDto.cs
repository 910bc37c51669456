/*
 * One schedule item row under a code in the code-set item summary report. A code stores these rows
 * in either its ScheduleItems or its OverheadItems list. A row carries item number, unit,
 * quantity, rate and total, plus totals per resource type. It can hold a resource and its own
 * estimate lines, together with the estimate mode and what the estimate total represents.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ScheduleItemForCodeSetItemSummaryReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string? ItemNumber { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string? Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public string? Unit { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public decimal? Quantity { get; set; }
        [DataMember]
        [ProtoMember(6)]
        public decimal? Rate { get; set; }
        [DataMember]
        [ProtoMember(7)]
        public decimal? Total { get; set; }
        [DataMember]
        [ProtoMember(8)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();
        /// <summary>
        /// Optional; null when the row has no resource attached.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public ResourceForCodeSetItemSummaryReportDto? Resource { get; set; }
        [DataMember]
        [ProtoMember(10)]
        public CostEstimateCalculationMode EstimateMode { get; set; }
        /// <summary>
        /// Estimate lines sit directly on the item here, beside any held by Resource.
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public List<EstimateLineForCodeSetItemSummaryReportDto> EstimateLines { get; set; } = new List<EstimateLineForCodeSetItemSummaryReportDto>();
        [DataMember]
        [ProtoMember(12)]
        public EstimateRepresents CostEstimateTotalRepresents { get; set; }
        /// <summary>
        /// Marks overhead rows on the row itself. Membership in the parent code's OverheadItems
        /// list is kept separately, so the two should be set consistently.
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public bool IsOverhead { get; set; }
        /// <summary>
        /// Excluded rows remain listed, and Highlight is an optional display colour.
        /// </summary>
        [DataMember]
        [ProtoMember(14)]
        public bool IsExcluded { get; set; }
        [DataMember]
        [ProtoMember(15)]
        public SerializableColor? Highlight { get; set; }
    }
}
