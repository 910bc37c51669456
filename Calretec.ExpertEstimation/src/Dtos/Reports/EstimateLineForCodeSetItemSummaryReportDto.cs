/*
 * One estimate line under a resource in the code-set item summary report. It carries line number,
 * description, quantity, production, number, rate and total as optional values, plus
 * per-resource-type totals. It also carries formatting flags and an optional highlight colour.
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
    public class EstimateLineForCodeSetItemSummaryReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string? Description { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public decimal? Quantity { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public decimal? Production { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public decimal? Number { get; set; }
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
        /// Optional nested resource. Because ResourceForCodeSetItemSummaryReportDto holds its own
        /// estimate lines, a line can lead to further lines below it.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public ResourceForCodeSetItemSummaryReportDto? Resource { get; set; }
        /// <summary>
        /// Excluded lines stay in the report but are flagged, so consumers decide how to treat them
        /// in totals.
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public bool IsExcluded { get; set; }
        /// <summary>
        /// IsBold, IsItalics, IsUnderlined and Highlight only carry formatting and have no effect
        /// on the numeric fields.
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public bool IsBold { get; set; }
        [DataMember]
        [ProtoMember(12)]
        public bool IsItalics { get; set; }
        [DataMember]
        [ProtoMember(13)]
        public bool IsUnderlined { get; set; }
        [DataMember]
        [ProtoMember(14)]
        public SerializableColor? Highlight { get; set; }
    }
}
