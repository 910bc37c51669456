/*
 * Holds one risk or opportunity line for a project summary report: a description, an amount for
 * each resource category and a likelihood percentage, serialised by both DataContract and
 * protobuf-net.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectSummaryReportRiskAndOpportunityItemDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string Description { get; set; } = null;

        [DataMember]
        [ProtoMember(2)]
        public decimal Labour { get; set; } = 0;

        [DataMember]
        [ProtoMember(3)]
        public decimal Material { get; set; } = 0;

        [DataMember]
        [ProtoMember(4)]
        public decimal Plant { get; set; } = 0;

        [DataMember]
        [ProtoMember(5)]
        public decimal Subcontractor { get; set; } = 0;

        [DataMember]
        [ProtoMember(6)]
        public decimal Other { get; set; } = 0;

        /// <summary>
        /// PercentageLikely defaults to 0 like the amounts, so a line sent without it reads as 0
        /// rather than as unknown.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public decimal PercentageLikely { get; set; } = 0;
    }
}
