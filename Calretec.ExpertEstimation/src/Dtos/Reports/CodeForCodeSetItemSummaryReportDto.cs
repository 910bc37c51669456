/*
 * Holds one code row of the code-set item summary report, written by both DataContract and
 * protobuf-net, so each ProtoMember number is that property's wire tag and must stay unique and
 * unchanged. A code keeps its direct schedule items and its overhead items in two separate lists
 * of the same row type. Each of those rows can nest a resource and estimate lines, so the report
 * forms a tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeForCodeSetItemSummaryReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string Path { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public decimal Quantity { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public decimal? Rate { get; set; }
        [DataMember]
        [ProtoMember(6)]
        public decimal? Total { get; set; }
        /// <summary>
        /// Nullable values let a resource type carry no total, as distinct from a zero total. The
        /// initializer only runs when the constructor builds the object.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();
        [DataMember]
        [ProtoMember(8)]
        public List<ScheduleItemForCodeSetItemSummaryReportDto> ScheduleItems { get; set; } = new List<ScheduleItemForCodeSetItemSummaryReportDto>();
        [DataMember]
        [ProtoMember(9)]
        public List<ScheduleItemForCodeSetItemSummaryReportDto> OverheadItems { get; set; } = new List<ScheduleItemForCodeSetItemSummaryReportDto>();
        [DataMember]
        [ProtoMember(10)]
        public bool IsLevel { get; set; }
        [DataMember]
        [ProtoMember(11)]
        public string? Unit { get; set; }
    }
}
