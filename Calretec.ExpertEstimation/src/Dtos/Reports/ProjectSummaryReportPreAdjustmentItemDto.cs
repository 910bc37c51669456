/*
 * One pre-adjustment line of the summary report, with a description and one amount for each of
 * five cost categories. Every amount is a non-nullable decimal, so an unset category reads as
 * zero.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ProjectSummaryReportPreAdjustmentItemDto
    {
        [DataMember, ProtoMember(1)]
        public string Description { get; set; }

        [DataMember, ProtoMember(2)]
        public decimal Labour { get; set; }

        [DataMember, ProtoMember(3)]
        public decimal Material { get; set; }

        [DataMember, ProtoMember(4)]
        public decimal Plant { get; set; }

        [DataMember, ProtoMember(5)]
        public decimal Subcontractor { get; set; }

        [DataMember, ProtoMember(6)]
        public decimal Other { get; set; }
    }
}
